using UnityEngine;

/// <summary>
/// The main menu, shown at the scene's start and with the game-over screen. Play starts a run.
/// </summary>
public class MenuController : MonoBehaviour
{
    static MenuController instance = null;
    public static MenuController Instance{ get{ return instance; } }

    public GameObject holder;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Show();
    }

    public void Show()
    {
        holder.SetActive(true);

        EnvironmentController.Instance.RandomizeEnvironment();
    }

    public void OnClickPlay()
    {
        holder.SetActive(false);

        GameOverController.Instance.Hide();

        // Cleared before the first spawn, since SpawnEnemy does nothing while the game is over.
        GameplayManager.IsGameOver = false;

        Timer.Instance.StartCounting();

        if (GameplayManager.IsTutorial)
            EnemySpawner.Instance.SpawnEnemyLeft();
        else
            EnemySpawner.Instance.SpawnerEngineStart();
    }
}
