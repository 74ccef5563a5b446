/*
 * A dust puff that stays hidden for a staggered delay, then shows, plays its animation once while
 * drifting upward, and destroys itself when the clip completes.
 */
using UnityEngine;
using System.Collections;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
    public class DustExplosionView : MonoBehaviour
    {
        [SerializeField]
        private MeshRenderer _meshRenderer;

        [SerializeField]
        private tk2dSpriteAnimator _animator;

        private float _speed = 2f;

        public void Init(Transform parent, Vector3 position, int delay)
        {
            _meshRenderer.enabled = false;

            transform.parent = parent;
            transform.localPosition = position;
            // Random speed between 1 and 2 units per second makes neighbouring puffs rise at
            // different rates.
            _speed = 1f + Random.value;

            // Each delay step is 0.05 seconds, so delay 4 waits 0.2 seconds.
            StartCoroutine(PlayAnimationWithDelay(delay * 0.05F));
        }

        private void AnimationCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
            Destroy(gameObject);
        }

        private void Update()
        {
            // Drifts only once shown, so puffs still waiting out their delay stay in place.
            if (_meshRenderer.enabled)
            {
                transform.Translate(Vector3.up * _speed * Time.deltaTime);
            }
        }

        private IEnumerator PlayAnimationWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);

            _meshRenderer.enabled = true;
            _animator.Play();
            _animator.AnimationCompleted = AnimationCompleted;
        }
    }
}
