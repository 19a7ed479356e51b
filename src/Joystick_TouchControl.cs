using UnityEngine;

/// <summary>
/// On-screen stick. Pressing it binds one finger, which the knob follows within
/// JoystickMaxDistance.
/// </summary>
public class Joystick_TouchControl : MonoBehaviour
{

    //to calculate radius (from center of flick, in pixels)
    public GameObject JoystickCenter_OBJ;
    public GameObject JoystickDrag_OBJ;

    public float JoystickMaxDistance;
    //get this as movemnet-input, between -1 and 1
    public float value_vertical;
    public float value_horizontal;

    private bool JoystickPressed = false ;
    private int FingerID = -1;

    void Start()
    {

    }

    void Update()
    {
        if(JoystickPressed)     // catches the finger this joystick began "clicking on"
        {
            // Only the finger that started the press moves the knob; other touches are ignored.
            JoystickDrag_OBJ.transform.position = Camera_TouchControl.DragPos[FingerID];
        }

        // normalize distance from center, to be no more than radius value
        if (Vector3.Distance(JoystickCenter_OBJ.transform.position, JoystickDrag_OBJ.transform.position) > JoystickMaxDistance)
        {
            //... replacing current distance with normalized vector. Note: distance from center will now equal radius value
            JoystickDrag_OBJ.transform.position = JoystickCenter_OBJ.transform.position + (JoystickDrag_OBJ.transform.position - JoystickCenter_OBJ.transform.position).normalized * JoystickMaxDistance;
        }

        // Each axis ranges from -1 to 1. With radius 100, a knob 60 px to the right gives 0.6. A
        // diagonal at full reach gives about 0.71 on each axis. The radius must not be zero.
        value_horizontal = (JoystickDrag_OBJ.transform.position.x - JoystickCenter_OBJ.transform.position.x) / JoystickMaxDistance;
        value_vertical = (JoystickDrag_OBJ.transform.position.y - JoystickCenter_OBJ.transform.position.y) / JoystickMaxDistance;
    }


    //Run this method all the time while this joystick button is pressed.
    public void OnPress_IE(int TouchID)
    {
        // A second finger can't take over while one is already holding the stick.
        if (JoystickPressed == false)
        {
            JoystickPressed = true;
            FingerID = TouchID;
        }
    }

    public void OnRelease_IE(int TouchID)
    {
        // Only the bound finger's release recenters the knob and zeroes the output.
        if (JoystickPressed == true && TouchID == FingerID)
        {
            JoystickPressed = false;
            FingerID = -1;
            JoystickDrag_OBJ.transform.position = JoystickCenter_OBJ.transform.position;
            value_vertical = 0f;
            value_horizontal = 0f;
        }
    }//end ReleaseBehavior

    
}
