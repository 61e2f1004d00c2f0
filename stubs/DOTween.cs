// Stand-in for DOTween (DG.Tweening): the tweens that the scripts start on a Transform. They run
// in the Unity stand-in's frame loop and end exactly on their end value; a shake ends where it
// started.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random(0);

        public static void DOScale( this Transform target, Vector3 endValue, float duration )
        {
            Host.Run(null, null, Scale(target, endValue, duration));
        }

        public static void DOScale( this Transform target, float endValue, float duration )
        {
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static void DOShakePosition( this Transform target, float duration, float strength, int vibrato )
        {
            Host.Run(null, null, Shake(target, duration, strength));
        }

        static IEnumerator Scale( Transform target, Vector3 endValue, float duration )
        {
            Vector3 startValue = target.localScale;
            for( float time = 0f; time < duration; time += Time.deltaTime ) {
                target.localScale = startValue + (endValue - startValue) * (time / duration);
                yield return null;
            }
            target.localScale = endValue;
        }

        /// <summary>
        /// Moves the target by a random offset that fades out, and takes the last offset back at the end.
        /// </summary>
        static IEnumerator Shake( Transform target, float duration, float strength )
        {
            Vector3 offset = Vector3.zero;
            for( float time = 0f; time < duration; time += Time.deltaTime ) {
                Vector3 next = new Vector3((float)random.NextDouble() * 2f - 1f, (float)random.NextDouble() * 2f - 1f) * (strength * (1f - time / duration));
                target.localPosition = target.localPosition - offset + next;
                offset = next;
                yield return null;
            }
            target.localPosition = target.localPosition - offset;
        }
    }
}
