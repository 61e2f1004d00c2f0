using UnityEngine;

/// <summary>
/// The hero in the middle of the field. EnvironmentController shows one of the three characters
/// and points animator at it.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    static PlayerCharacter instance = null;
    public static PlayerCharacter Instance{ get{ return instance; } }

    public GameObject desertPanday;

    public GameObject viganPanday;

    public GameObject presentPanday;

    public Animator animator;

    public bool IsAlive;

    private Vector3 startPosition;

    private void Awake()
    {
        instance = this;

        startPosition = transform.localPosition;

        IsAlive = true;
    }

    public void DeathAnimation()
    {
        animator.SetTrigger("Death");
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;

        IsAlive = true;

        animator.SetTrigger("Idle");
    }
}
