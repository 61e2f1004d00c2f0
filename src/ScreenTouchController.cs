using UnityEngine;
using DG.Tweening;

/// <summary>
/// Turns a swipe on the screen into a slash toward that side, and shakes the camera.
/// </summary>
public class ScreenTouchController : MonoBehaviour
{
    static ScreenTouchController instance = null;
    public static ScreenTouchController Instance{ get{ return instance; } }

    // Each character's sword. The current one belongs to the active character.
    public GameObject longHairPanday;

    public GameObject presentHairPanday;

    public GameObject shortHairPanday;

    public GameObject currentSwordElongationController;

    // Where the slash effect plays, in CharacterDirection order: left, right, up, down.
    public Transform[] slashPoints;

    public Transform cameraHolder;

    // A shorter movement is a tap, not a swipe.
    public float minSwipeLength;

    private Vector3 touchStart;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            touchStart = Input.mousePosition;

        if (!Input.GetMouseButtonUp(0))
            return;

        Vector3 swipe = Input.mousePosition - touchStart;

        if (swipe.magnitude < minSwipeLength)
            return;

        // The longer axis gives the side; up is +y.
        CharacterDirection direction;

        if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
            direction = swipe.x < 0 ? CharacterDirection.LEFT : CharacterDirection.RIGHT;
        else
            direction = swipe.y < 0 ? CharacterDirection.DOWN : CharacterDirection.UP;

        Slash(direction, (SwipeDirection) System.Enum.Parse(typeof(SwipeDirection), direction.ToString()));
    }

    public void Slash(CharacterDirection characterDirection, SwipeDirection swipeDirection)
    {
        if (GameplayManager.IsGameOver || GameplayManager.IsPaused)
            return;

        PlayerCharacter.Instance.animator.SetTrigger("Attack");

        SlashEffectHandler.Instance.PlaySlashEffect(slashPoints[(int) characterDirection]);

        GameplayManager.Instance.OnSwipe(swipeDirection);
    }

    public void CameraShake(float duration, float strength, int vibrato)
    {
        cameraHolder.DOShakePosition(duration, strength, vibrato);
    }
}
