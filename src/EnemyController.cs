using System.Collections;
using UnityEngine;

/// <summary>
/// One pooled enemy. It walks from its spawn point to the player, who stands at the local origin
/// of its parent, and goes back to the pool after it dies.
/// </summary>
public class EnemyController : MonoBehaviour
{
    public GameObject body;

    public GameObject coinParticle;

    public Transform enemyDeadHolder;

    public bool IsAlive;

    public float speed;

    public CharacterDirection characterDirection;

    /// <summary>
    /// Time the coin particle gets to show before the enemy goes back to the pool.
    /// </summary>
    public float deathDelay = 1.0f;

    // The spawn point's name is the side the enemy comes from.
    public void CheckDirection(string spawnPointName)
    {
        characterDirection = (CharacterDirection) System.Enum.Parse(typeof(CharacterDirection), spawnPointName);
    }

    private void Update()
    {
        if (!IsAlive || GameplayManager.IsGameOver || GameplayManager.IsPaused)
            return;

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, Vector3.zero, speed * Time.deltaTime);
    }

    public void DeathAnimation()
    {
        body.SetActive(false);

        StartCoroutine(DelayBackToPool());
    }

    IEnumerator DelayBackToPool()
    {
        yield return new WaitForSeconds(deathDelay);

        ResetPosition();
    }

    public void ResetPosition()
    {
        IsAlive = false;

        body.SetActive(false);

        coinParticle.SetActive(false);

        transform.SetParent(enemyDeadHolder, false);
    }
}
