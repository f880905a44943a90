/*
 * Obstacle scoring and looks: Start randomises its scale, model and rotation once, and
 * UpdateObstacle, called with the player, awards score each time the player enters a closer range
 * band.
 */
using UnityEngine;

namespace DownHillGame
{
    public class Obstacle : MonoBehaviour
    {

        private float centerRadius = 1.5f;
        public int Score = 10;

        public Animator Animator;

        public TextMesh TextMesh;

        public GameObject[] Models;

        public float RandomScale = 0.2f;
        public float RandomModelChance = 0.1f;
        public bool RandomRotation = true;

        private float distance;

        public bool hasRewards = true;

        void Start()
        {
            // MaxValue makes the first measured distance count as closer.
            distance = float.MaxValue;
            // The factor lies between 1 - RandomScale and 1; with 0.2 the obstacle is scaled by
            // 0.8 to 1.0.
            var randomScale = Random.value * RandomScale + (1 - RandomScale);
            transform.localScale *= randomScale;

            if (Models.Length > 1 && Random.value < RandomModelChance)
            {
                // Random.Range with ints excludes the upper bound, so exactly one model stays
                // active when the swap happens.
                var rnd = Random.Range(0, Models.Length);
                for (int i = 0; i < Models.Length; i++)
                {
                    Models[i].SetActive(i == rnd);
                }
            }

            if (RandomRotation)
            {
                for (int i = 0; i < Models.Length; i++)
                {
                    if (Models[i].activeSelf)
                    {
                        Models[i].transform.Rotate(Vector3.up, Random.value * 360);
                    }
                }
            }
        }

        public void UpdateObstacle(Player player)
        {
            if (!hasRewards) return;

            //Debugging
            Debug.DrawLine(player.transform.position, transform.position, Color.red);

            var newDistance = Vector3.Distance(player.transform.position, transform.position) - centerRadius;

            if (distance > newDistance)
            {
                // Bands are a third of player.maxRange; with maxRange 9, a distance of 4 gives
                // (int)5 / 3 = 1 and a distance of 1 gives 8 / 3 = 2.
                var oldState = (int)(player.maxRange - distance) / (player.maxRange / 3);
                var newState = (int)(player.maxRange - newDistance) / (player.maxRange / 3);

                // Score and state change only when the band rises, and distance is stored only
                // when smaller, so moving away and back never pays twice.
                if ((newState > oldState) && newState > 0)
                {
                    int score = (int)player.AddScore(Score * newState, false);
                    player.SetState(newState);

                    if (Animator != null)
                    {
                        Animator.SetInteger("State", newState);
                        Animator.SetTrigger("NewState");
                    }

                    if(TextMesh != null)
                    {
                        TextMesh.color = player.StateColors[newState];
                        TextMesh.text = score.ToString();
                    }
                }

                distance = newDistance;
            }
        }
    }
}
