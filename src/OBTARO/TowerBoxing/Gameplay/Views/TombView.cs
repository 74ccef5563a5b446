/*
 * A tomb sprite that starts hidden, plays its animation when shown, and is mirrored to the side
 * opposite the given direction each time Draw is called. Start must run before Show, Reset or
 * Draw, since it fetches the renderer, caches the transform and records the starting position.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
    public class TombView : BaseView
    {

        [SerializeField]
        private tk2dSpriteAnimator _tombAnimator;

        [SerializeField]
        private DustExplosionView _dustExplosionPrefab;

        private MeshRenderer _spriteRenderer;
        private Vector3 _initialPosition;

        private int _direction;

        // Use this for initialization
        private void Start()
        {
            CacheTransform();

            _spriteRenderer = _tombAnimator.GetComponent<MeshRenderer>();
            _spriteRenderer.enabled = false;
            _initialPosition = _transform.localPosition;
        }

        public void Show()
        {
            _spriteRenderer.enabled = true;
            _tombAnimator.Play();
            _tombAnimator.AnimationCompleted = AnimationCompleted;
        }

        public void Draw(float deltaTime, int direction)
        {
            base.Draw(deltaTime);

            SetDirection(direction);
        }

        public void Reset()
        {
            _tombAnimator.StopAndResetFrame();
            _spriteRenderer.enabled = false;
        }

        private void SetDirection(int direction)
        {
            // _direction starts at 0, so the first nonzero direction always repositions.
            if (_direction != direction)
            {
                Vector3 position = _initialPosition;
                // Mirrors from the recorded start: start x 2 with direction 1 gives -2, with
                // direction -1 gives 2.
                position.x = Mathf.Abs(_initialPosition.x) * -direction;
                _transform.localPosition = position;
                _direction = direction;
            }
        }

        private void AnimationCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
        }
    }
}
