/*
 * Animates a face that winks at random intervals and reacts to colliders tagged tzClose. Entering
 * one turns the mouth upside down, punches the eyes and face, and plays a gasp the first time;
 * leaving one restores the mouth. Start records the eye scale and begins the Wink loop, which
 * reschedules itself with Invoke.
 */
using UnityEngine;

public class SmileFace : MonoBehaviour
{
    [SerializeField] private GameObject[] Eyes;
    [SerializeField] private GameObject Mouth;

    private float EyeDefaultScale;
    private float RandomTime;

    private bool HorrorOn;
    /// <summary>
    /// Set on the first gasp and never cleared, so the sound plays at most once per instance.
    /// </summary>
    private bool IHaveGasped_bool;


    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("tzClose"))
            Smile_Off();
    }


    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("tzClose"))
            Smile_On();
    }

    void Smile_On()
    {
        // kill tween to be sure
        if (LeanTween.isTweening(Mouth))
            LeanTween.cancel(Mouth);

        LeanTween.scale(Mouth, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
    }

    void Smile_Off()
    {
        ShockEyes();
        ShockFace();
        
        if(!IHaveGasped_bool)
        {
            IHaveGasped_bool = true;
            AudioController.Play("smile_gasp");
        }

        // kill tween to be sure
        if (LeanTween.isTweening(Mouth))
            LeanTween.cancel(Mouth);

        // A Y scale of -1 mirrors the mouth vertically.
        LeanTween.scale(Mouth, new Vector3(1, -1, 1), 1f).setEase(LeanTweenType.easeOutBack);
    }

    void ShockEyes()
    {
        for (int i = 0; i < Eyes.Length; i++)
        {
            if (LeanTween.isTweening(Eyes[i]))
                LeanTween.cancel(Eyes[i]);

            LeanTween.scale(Eyes[i], new Vector3(0.25f, 0.25f, 0.25f), 1f).setEase(LeanTweenType.punch);
        }
        
    }

    void ShockFace ()
    {
        LeanTween.scaleY(this.gameObject, 0.2f, 1f).setEase(LeanTweenType.punch);
    }

    void Wink()
    {
        for (int i = 0; i < Eyes.Length; i++)
        {
            // Eyes that are still tweening, such as after a shock, are skipped so that animation
            // is not cut short. When each wink tween completes, WinkClose reopens all eyes to
            // EyeDefaultScale.
            if (!LeanTween.isTweening(Eyes[i]))
                LeanTween.scale(Eyes[i], new Vector3(EyeDefaultScale, 0.2f, EyeDefaultScale), 0.2f).setEase(LeanTweenType.easeInQuad).setOnComplete(WinkClose);
        }
        
        // The next wink comes between 1 and 3 seconds later.
        RandomTime = Random.Range(1f, 3f);
        // call my self
        Invoke("Wink", RandomTime);
    }

    void WinkClose()
    {
        for (int i = 0; i < Eyes.Length; i++)
        {
            LeanTween.scale(Eyes[i], new Vector3(EyeDefaultScale, EyeDefaultScale, EyeDefaultScale), 0.2f).setEase(LeanTweenType.easeOutBack);
        }
    }

    // Use this for initialization
    void Start ()
    {
        // The first eye's x scale becomes the uniform default for all eyes.
        EyeDefaultScale = Eyes[0].transform.localScale.x;

        Wink();
    }

    void Update()
    {

    }
}
