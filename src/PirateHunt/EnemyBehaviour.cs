using UnityEngine;

namespace PirateHunt
{
	public class EnemyBehaviour
	{
		public Enemy Enemy;

        private EnemyBehaviourConfig config;

        protected void SetConfig(EnemyBehaviourConfig aConfig)
        {
            config = aConfig;
        }

        /// <summary>
        /// Requires SetConfig to have been called first and Renderer to be assigned; otherwise this
        /// throws.
        /// </summary>
        public virtual void SetEnemy(Enemy enemy)
		{
			Enemy = enemy;
            Enemy.gameObject.name = ToString();
			Enemy.Renderer.material.color = config.PirateColor;
            Enemy.MoveSpeed = config.MoveSpeed;
            Enemy.RotationSpeed = config.RotationSpeed;
		}
		public virtual void UpdateBehaviour(float dTime)
		{
		}
        /// <summary>
        /// x is the signed offset along the enemy's right axis and y along its forward axis, both
        /// taken in all three axes.
        /// </summary>
        protected Vector2 DirectionTo(Vector3 position)
        {
            Vector2 res;
            res = new Vector2();
            var dir = position - Enemy.transform.position;
            res.x = Vector3.Dot(Enemy.transform.right, dir);
            res.y = Vector3.Dot(Enemy.transform.forward, dir);
            return res;
        }
    }
}
