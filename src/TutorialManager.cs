using UnityEngine;

/// <summary>
/// Shows one swipe prompt at a time. GameplayManager reads swipeDirection to chain the tutorial.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    static TutorialManager instance = null;
    public static TutorialManager Instance{ get{ return instance; } }

    public SwipeDirection swipeDirection;

    // The prompts in SwipeDirection order: left, right, up, down.
    public GameObject[] prompts;

    private void Awake()
    {
        instance = this;
    }

    public void SwipeLeft()
    {
        ShowPrompt(SwipeDirection.LEFT);
    }

    public void SwipeRight()
    {
        ShowPrompt(SwipeDirection.RIGHT);
    }

    public void SwipeUp()
    {
        ShowPrompt(SwipeDirection.UP);
    }

    public void SwipeDown()
    {
        ShowPrompt(SwipeDirection.DOWN);
    }

    public void DoneTutorial()
    {
        foreach (GameObject prompt in prompts)
        {
            prompt.SetActive(false);
        }
    }

    private void ShowPrompt(SwipeDirection direction)
    {
        DoneTutorial();

        swipeDirection = direction;

        prompts[(int) direction].SetActive(true);
    }
}
