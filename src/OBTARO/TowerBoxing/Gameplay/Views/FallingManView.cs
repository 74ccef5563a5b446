/*
 * Moves a thrown figure along a simple ballistic arc: Init sets launch velocity and spin from a
 * side, and each Move call advances it one step until it drops out of view.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{

    public class FallingManView : BaseView
    {

        private Vector3 _throwDirection;

        [SerializeField]
        private float _force = 8f;

        [SerializeField]
        private float _rotationSpeed = 180f;

        [SerializeField]
        private float _ratioHorizontal = 0.5f;

        [SerializeField]
        private float _ratioVertical = 1f;

        [SerializeField]
        private float _gravity = 9.8f;

        public void Init(int direction)
        {
            // With direction 1 and defaults, velocity is (0.5, 1, 0) * 8 = (4, 8, 0).
            _throwDirection = new Vector3(direction * _ratioHorizontal, _ratioVertical, 0) * _force;
            _rotationSpeed = _rotationSpeed * -direction;
        }

        public bool Move(float deltaTime)
        {
            CacheTransform();

            Vector3 position = _transform.localPosition;

            // Position uses the velocity from before gravity is applied this step.
            position += _throwDirection * deltaTime;
            _throwDirection.y -= _gravity * deltaTime;

            _transform.localPosition = position;
            _transform.Rotate(Vector3.forward, _rotationSpeed * deltaTime);

            //Return true if falled far away and below
            return (position.y < -5f);
        }
    }
}
