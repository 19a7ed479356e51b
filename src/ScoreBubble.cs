/*
 * Shows a floating score popup at a UI position. Scored labels it with the amount, or with the
 * message when the amount is zero. It then pops the label in with an elastic scale, drifts it
 * upward, and destroys the object after one second.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreBubble : MonoBehaviour
{
    [SerializeField] private Color ScoreColor;
    [SerializeField] private Text Score_Label;
    public bool IsActive = false;

    void Awake()
    {
        
    }

    void Update()
    {
       
    }

    public void Scored(int ScoreAmount, Vector3 PositionUI, string Message)
    {
        this.gameObject.transform.position = PositionUI;
        IsActive = true;
        

        if (ScoreAmount == 0)
            Score_Label.text = Message;
        else
        {
            Score_Label.text = ScoreAmount.ToString();
            Score_Label.color = ScoreColor;
        }

        // Nonzero scores below 500, negatives included, get a font 25 points smaller, so size 40
        // becomes 15.
        if (ScoreAmount !=0 && ScoreAmount < 500)
            Score_Label.fontSize = Score_Label.fontSize - 25;

        // anim
        Score_Label.transform.localScale = Vector3.zero;
        LeanTween.scale(Score_Label.gameObject, Vector3.one, 1.0f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.moveLocalY(Score_Label.gameObject, 500.0f, 3.0f);

        Invoke("HideMe", 1.0f);
    }

    void HideMe()
    {
        Destroy(this.gameObject);
    }
}
