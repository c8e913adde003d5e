/*
 * Blinks an image after the game state first reaches SHOT. Update raises the flag that the Start
 * coroutine waits on. The coroutine then turns the alpha on and off twice at half-second steps and
 * leaves it faint at 0.3. The blink runs once per component lifetime because the flag is never
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameFreeBallFirstView : MonoBehaviour
{
    [SerializeField]
    private Image _freeViewImage;

    private bool _shotState;
    private float _blinkTime = 0.5f;

    private IEnumerator Start()
    {
        // WaitUntil checks the flag every frame, so the blink starts one frame or more after
        // Update sees SHOT.
        yield return new WaitUntil(()=> _shotState);

        yield return new WaitForSeconds(_blinkTime);
        changeAlpha(1f);
        yield return new WaitForSeconds(_blinkTime);
        changeAlpha(0f);
        yield return new WaitForSeconds(_blinkTime);
        changeAlpha(1f);
        yield return new WaitForSeconds(_blinkTime);
        changeAlpha(0f);
        yield return new WaitForSeconds(_blinkTime);
        changeAlpha(0.3f);
    }

    private void Update()
    {
        if (GameState.Instance.getState() != GameState.STATE.SHOT)
        {
            return;
        }
        _shotState = true;
    }

    /// <summary>
    /// Color is a struct, so it is copied, its alpha changed and the copy assigned back; the other
    /// channels keep their values.
    /// </summary>
    private void changeAlpha(float alpha)
    {
        Color tmpColor = _freeViewImage.color;
        tmpColor.a = alpha;
        _freeViewImage.color = tmpColor;
    }
}
