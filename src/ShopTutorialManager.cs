/*
 * Steps through the tutorial panels, one per ContinueTutorial call, showing only the current
 * panel. It restarts from the first panel each time it is enabled.
 */
using UnityEngine;


public class ShopTutorialManager : MonoBehaviour
{
    private int TutorialSequence;
    public GameObject[] TutorialPart = new GameObject[4];

    void OnEnable()
    {
        TutorialSequence = 0;
        ContinueTutorial();
    }

    public void ContinueTutorial()
    {
        for(int i = 0; i < TutorialPart.Length; i++)
        {
            if (TutorialSequence == i)
            {
                DisableAll();
                TutorialPart[i].SetActive(true);
                break;
            }
        }
        
        TutorialSequence++;
        // With four panels, calls one to four show panels 0 to 3; the fifth matches no panel,
        // leaves panel 3 shown and deactivates this object.
        if (TutorialSequence >= 5)
        {
            this.gameObject.SetActive(false);
        }
    }

    void DisableAll()
    {
        for (int i = 0; i < TutorialPart.Length; i++)
        {
            TutorialPart[i].SetActive(false);
        }
    }
}
