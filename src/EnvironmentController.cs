using UnityEngine;

/* 
 * 
 * 
 * This class controls the environment values. It manages randomizing of environment, selecting a skybox, and other
 * environment related events.
 * 
 */
public class EnvironmentController : MonoBehaviour
{
    public static EnvironmentController Instance => instance; // get instance

    private static EnvironmentController instance = null; // static variable

    public GameObject[] environments;

    public Material viganSkybox, desertSkybox; // skybox material

    public GameObject rain;

    public AudioSource rainAudio;

    public GameEnvironment gameEnvironment;

    /* function: Awake
     * description: This function is called by Unity when the script instance is being loaded.
     * It is a lifecycle function.
     * param:
     * return: void
     */
    private void Awake()
    {
        instance = this;
    }

    /* function: RandomizeEnvironment
     * description: This function is called by GameplaySceneController.
     * It is called when the game scene's main menu is started, and game over screen.
     * Randomizes the environment and the skybox.
     * param:
     * return: void
     */
    public void RandomizeEnvironment()
    {
        // Hiding everything first leaves exactly one environment and one player character active.
        HideAllEnvironments(); // hide all environment except the randomized

        // Any index of environments can come up, but only 0 to 3 have a branch that sets skybox,
        // character and rain. A further entry would only be shown.
        int indexItem = Random.Range(0, environments.Length); // randomize index between 0 - 3

        environments[indexItem].SetActive(true);

        if (indexItem == 0) // if 0 is randomized, use desert as skybox
        {
            RenderSettings.skybox = desertSkybox;

            // The controller, active character and animator must change together, or the animator
            // would belong to a hidden character.
            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.longHairPanday;

            PlayerCharacter.Instance.desertPanday.SetActive(true);

            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.desertPanday.GetComponent<Animator>();

            gameEnvironment = GameEnvironment.Desert;

            // Desert never rolls for rain; rain and its audio are forced off.
            rain.SetActive(false);

            rainAudio.enabled = false;
        }

        if (indexItem == 1) // if 1 is randomized, use vigan as skybox
        {
            RenderSettings.skybox = viganSkybox;

            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.longHairPanday;

            PlayerCharacter.Instance.desertPanday.SetActive(true);

            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.desertPanday.GetComponent<Animator>();

            gameEnvironment = GameEnvironment.Vigan;

            // Rain is rolled for every environment except the desert.
            RainStart();
        }

        if (indexItem == 2) // if 2 is randomized, use vigan as skybox
        {
            RenderSettings.skybox = viganSkybox;

            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.presentHairPanday;

            PlayerCharacter.Instance.presentPanday.SetActive(true);

            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.presentPanday.GetComponent<Animator>();

            gameEnvironment = GameEnvironment.Urban;

            RainStart();
        }

        if (indexItem == 3) // if 3 is randomized, use vigan as skybox
        {
            RenderSettings.skybox = viganSkybox;

            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.shortHairPanday;

            PlayerCharacter.Instance.viganPanday.SetActive(true);

            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.viganPanday.GetComponent<Animator>();

            gameEnvironment = GameEnvironment.Kubo;

            RainStart();
        }
    }

    /* function: RainStart
     * description: This function is called by RandomizeEnvironment. It controls the rain spawn chance for the currently selected environment.
     * param:
     * return: void
     */
    public void RainStart()
    {
        // Values 0, 1 and 2 are three of the six outcomes.
        int rainSpawnChance = Random.Range(0, 6); // randomize index between 0 - 5

        if (rainSpawnChance <= 2) // 1/2 chance for rainspawn
        {
            rain.SetActive(true);

            // Rain can be visible while its audio stays off, since the audio follows the stored
            // SFX setting.
            HandleRainAudio();
        } 
        else // 1/2 chance for no rainspawn
        {
            rain.SetActive(false);

            rainAudio.enabled = false; // rain audio source -> disabled
        }
    }

    /* function: HandleRainAudio
     * description: This function is called by RainStart. It controls the rain audio state. Handles the enabling and
     * disabling of the rain audio.
     * param:
     * return: void
     */
    public void HandleRainAudio()
    {
        // Reads the stored setting on every call, so a change applies the next time rain starts.
        if(GameCore.GameSettings.SFX)
        {
             rainAudio.enabled = true;
        }
        else
        {
             rainAudio.enabled = false;
        }
    }

    /* function: HideAllEnvironments
     * description: This function is called by the RandomizeEnvironment function. Plainly hides all environments.
     * param:
     * return: void
     */
    private void HideAllEnvironments()
    {
        foreach (GameObject item in environments)
        {
            item.SetActive(false); 
        }

        // All characters are hidden here because each branch turns on only one.
        PlayerCharacter.Instance.desertPanday.SetActive(false);
        PlayerCharacter.Instance.viganPanday.SetActive(false);
        PlayerCharacter.Instance.presentPanday.SetActive(false);
    }
    
}
