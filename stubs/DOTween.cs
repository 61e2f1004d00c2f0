// Stand-in for DOTween (DG.Tweening): the tweens that the scripts start on a Transform. They run
// in the Unity stand-in's frame loop and end exactly on their end value; a shake ends where it
// started. DOKill stops a target's scale tweens.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class ScaleTween
        {
            public Transform target;
            public Vector3 endValue;
        }

        static readonly System.Random random = new System.Random(0);
        static readonly List<ScaleTween> scaleTweens = new List<ScaleTween>();

        public static void DOScale( this Transform target, Vector3 endValue, float duration )
        {
            ScaleTween tween = new ScaleTween { target = target, endValue = endValue };
            scaleTweens.Add(tween);
            Host.Run(null, null, Scale(tween, duration));
        }

        /// <summary>
        /// Stops the target's scale tweens; with complete, the target first takes their end values.
        /// </summary>
        public static void DOKill( this Transform target, bool complete )
        {
            foreach( ScaleTween tween in scaleTweens.FindAll(t => t.target == target) ) {
                if( complete ) {
                    target.localScale = tween.endValue;
                }
                scaleTweens.Remove(tween);
            }
        }

        public static void DOScale( this Transform target, float endValue, float duration )
        {
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static void DOShakePosition( this Transform target, float duration, float strength, int vibrato )
        {
            Host.Run(null, null, Shake(target, duration, strength));
        }

        static IEnumerator Scale( ScaleTween tween, float duration )
        {
            Vector3 startValue = tween.target.localScale;
            for( float time = 0f; time < duration; time += Time.deltaTime ) {
                if( !scaleTweens.Contains(tween) ) {
                    yield break;
                }
                tween.target.localScale = startValue + (tween.endValue - startValue) * (time / duration);
                yield return null;
            }
            tween.target.localScale = tween.endValue;
            scaleTweens.Remove(tween);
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
