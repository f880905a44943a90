/*
 * A track piece with start and end points; on Start each of its obstacles is shown independently
 * with probability ToggleObstacleChance, 0.8 by default.
 */
using UnityEngine;

namespace DownHillGame
{
    public class Tile : MonoBehaviour
    {
        public Transform StartPoint;
        public Transform EndPoint;

        public GameObject[] Obstacles;

        public float ShuffleWeight = 0.5f;
        public float ToggleObstacleChance = 0.8f;

        void Start()
        {
            for (int i = 0; i < Obstacles.Length; i++)
            {
                Obstacles[i].SetActive(Random.value < ToggleObstacleChance);
            }
        }
    }
}
