/*
 * Simulates the downhill rider. UpdatePlayer is driven from outside with the frame time. It checks
 * ground contact with a short downward raycast, turns toward the direction chosen by SetDirection
 * or ToggleDirection, and accelerates along its facing; both turn rate and acceleration grow with
 * the game's current stage. Obstacles inside the trigger sphere are updated every frame, and
 * colliding with one calls Die, which runs the callback given to Init. A state raised by SetState
 * tints the materials, drives the animator and multiplies scores, and drops back to 0 five seconds
 * after the last accepted change.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DownHillGame
{
    public class Player : MonoBehaviour
    {
        public int Score
        {
            get { return _score; }
        }

        public string SkinId
        {
            get { return _skinId; }
        }

        public int State { get; private set; }

        [Header("Character Settings")] public Animator Animator;

        public float AccelerationAdd = .05f;
        public float MaxSpeed = 2f;

        public float RotationAdd = .15f;
        public float MaxRotation = 8f;

        public float Acceleration = 1f;
        public float Friction = 0.8f;
        public float RotationSpeed = .1f;

        /// <summary>
        /// Divisor for the log of the turn angle in UpdatePlayer; larger values make sharp turns
        /// slow the rider less.
        /// </summary>
        public float RotationAngleEffector = 90f;

        public float RotationParticleFactor = 1f;

        /// <summary>
        /// Length of the ground ray, which starts 0.1 above the origin, so ground up to about 0.1
        /// below the origin counts as contact.
        /// </summary>
        public float AirbornThreashold = .2f;

        /// <summary>
        /// Target directions for the two curve strengths; SetDirection negates x when left is
        /// false, and Strong points more sideways than Normal.
        /// </summary>
        public Vector3 Normal = new Vector3(1f, 0f, 2f);
        public Vector3 Strong = new Vector3(2f, 0f, 1f);

        /// <summary>
        /// Init sets the trigger radius to this plus one.
        /// </summary>
        public int maxRange = 6;
        public SphereCollider trigger;
        public Material[] materials;

        public ParticleSystem ParticleSystem;

        public GameObject TrailRendererPrefab;
        public GameObject TrailFrontAnchor;
        public GameObject TrailRearAnchor;
        private GameObject TrailFront;
        private GameObject TrailRear;

        public GameObject[] CharacterList;

        public Color[] StateColors;

        /// <summary>
        /// A per-frame displacement: it is added to the position unscaled and multiplied by
        /// Friction every frame.
        /// </summary>
        private Vector3 velocity = Vector3.zero;
        private Vector3 targetDirection = Vector3.zero;
        private int _score;
        private string _skinId;

        private System.Action dieAction;
        private bool left = true;
        /// <summary>
        /// Counts down from 5 after each accepted SetState; 0 means no state change is pending.
        /// </summary>
        private float stateTimer;

        /// <summary>
        /// Obstacles currently inside the trigger, each updated every frame until it leaves or is
        /// destroyed.
        /// </summary>
        private List<Obstacle> obstacles = new List<Obstacle>();
        private DownHillGame game;
        private bool isAirborn;

        /// <summary>
        /// Shared by every Player: trails left behind by dead riders, oldest first, capped at ten
        /// by HandleTrails.
        /// </summary>
        private static List<GameObject> Trails = new List<GameObject>();

        private void OnCollisionEnter(Collision collision)
        {
            Obstacle obstacle = collision.collider.GetComponent<Obstacle>();
            if (obstacle == null)
            {
                return; // not an obstacle, so everythings fine
            }


            Die(); // sorry player, but you are dead I guess :(
        }

        private void OnTriggerEnter(Collider collider)
        {
            Obstacle obstacle = collider.GetComponent<Obstacle>();
            if (obstacle == null)
            {
                return; // not an obstacle, so nothings changed
            }

            if (obstacles.Contains(obstacle))
            {
                return; // already checkpointed, so we dont need to change stuff anymore
            }

            obstacles.Add(obstacle);
        }

        private void OnTriggerExit(Collider collider)
        {
            Obstacle obstacle = collider.GetComponent<Obstacle>();
            if (obstacle == null)
            {
                return; // not an obstacle, so nothings changed
            }

            obstacles.Remove(obstacle);
        }

        public void Init(System.Action dieCallback)
        {
            dieAction = dieCallback;
            // isAirborn is still false here, so this initial direction is always applied and sets
            // left to false.
            ToggleDirection(false);

            trigger.radius = maxRange + 1;

            // Each rider gets its own pair of trail instances pinned to the front and rear
            // anchors; HandleTrails detaches them on death.
            TrailFront = Instantiate(TrailRendererPrefab);
            TrailRear = Instantiate(TrailRendererPrefab);
            TrailFront.transform.SetParent(TrailFrontAnchor.transform);
            TrailRear.transform.SetParent(TrailRearAnchor.transform);

            TrailFront.transform.localPosition = Vector3.zero;
            TrailRear.transform.localPosition = Vector3.zero;

            if (ParticleSystem != null)
            {
                var em = ParticleSystem.emission;
                // Particles stay off until a turn angle sets an emission rate.
                em.rateOverTimeMultiplier = 0f;
            }

            game = DownHillGame.Instance;
        }

        public void StartPlayer()
        {
            Animator.SetBool("Running", true);
        }

        public void UpdatePlayer(float dTime)
        {
            float angle = 0f;

            float speedStage = game.GetCurrentStage();
            
            // Assume airborne until the ray hits something that has no Player in its parents.
            isAirborn = true;

            Ray ray = new Ray(transform.position + new Vector3(0f, .1f, 0f), Vector3.down);
            RaycastHit[] raycastHits =
                Physics.RaycastAll(ray, AirbornThreashold);

            Debug.DrawLine(ray.origin, ray.origin + ray.direction, Color.blue, 1f);
            for (int i = 0; i < raycastHits.Length; i++)
            {
                Debug.DrawLine(transform.position, raycastHits[i].point, Color.black, 1f);
                if (!raycastHits[i].transform.GetComponentInParent<Player>())
                {
                    isAirborn = false;
                }
            }

            Quaternion oldRotation = transform.rotation;
            Quaternion newRotation = Quaternion.LookRotation(targetDirection);
            // With Friction 0.8 and a fixed per-frame acceleration a, speed settles where a equals
            // the friction loss, at 5a.
            velocity *= Friction;

            Debug.DrawLine(transform.position + targetDirection, transform.position, Color.red);
            angle = Quaternion.Angle(oldRotation, newRotation);

            if (!isAirborn)
            {
                // Turning stops while airborne. The lerp factor is min(MaxRotation, RotationSpeed
                // + RotationAdd × stage) × dTime, so stage 2 gives 0.4 × dTime, about 0.0067 per
                // frame at 60 fps.
                transform.rotation = Quaternion.Lerp(oldRotation, newRotation, Mathf.Min(MaxRotation, RotationSpeed + RotationAdd * speedStage) * dTime);
            }

            // Degrees become their natural log, so 20° gives about 3.0. Angles of 1° or less give
            // zero and skip the effector below.
            angle = Mathf.Max(0f, Mathf.Log(angle)); // mathematics makes this game kind of hard ^^

            float rotationAngleEffector = 1f;

            if (angle > 0f)
            {
                // With angle 3.0 and the default 90 the effector becomes about 1.033.
                rotationAngleEffector += angle /
                                        RotationAngleEffector; // effector from 1.xx to 2 based depending on the angle
            }

            Animator.SetFloat("Angle", angle);
            // Particle emission tracks the same log angle, so particles appear only while turning.
            HandleAngle(angle);

            // Uses the same capped, stage-scaled shape as the turn rate. Dividing by an effector
            // of 1.033 after a 20° gap cuts acceleration by about 3%.
            float effectiveAcceleration = Mathf.Min(MaxSpeed, Acceleration + AccelerationAdd * speedStage) * dTime / rotationAngleEffector; // slower when turning sharp!
            velocity += transform.forward * effectiveAcceleration;

            transform.position += velocity;
            // Destroyed obstacles compare equal to null in Unity, so they are dropped; the i--
            // keeps the index on the element that shifted down.
            for (int i = 0; i < obstacles.Count; i++)
            {
                if (obstacles[i] != null)
                {
                    obstacles[i].UpdateObstacle(this);
                }
                else
                {
                    obstacles.RemoveAt(i--);
                }
            }

            //Handle StateChange
            if (stateTimer > 0f)
            {
                // Five seconds after the last accepted SetState, the rider drops back to state 0 once.
                stateTimer -= dTime;
                // The SetState(0) gets through because the timer has just expired; it restarts the
                // timer at 5, so it is zeroed again to stop another drop five seconds later.
                if (stateTimer <= 0f)
                {
                    SetState(0);
                    stateTimer = 0f;
                }
            }
        }

        public float AddScore(int amount, bool useState = true)
        {
            // Base times State+1 (when useState is set) times the game's multiplier: 10 points in
            // state 2 with multiplier 1.5 gives 45. Only the truncated int is added to the score,
            // but the unrounded value is returned.
            float val = amount * (useState ? State + 1 : 1);
            val *= DownHillGame.Instance.GetCurrentScoreMultipliser();
            
            _score += (int) val;
            return val;
        }

        public void SetState(int state)
        {
            // While the timer runs, a lower state is refused, so the state can only rise or repeat
            // until five seconds pass. Any accepted call restarts the timer.
            if (State > state && stateTimer > 0f)
            {
                return;
            }

            stateTimer = 5f;
            State = state;

            for (int i = 0; i < materials.Length; i++)
            {
                // StateColors needs an entry for every state index passed in.
                materials[i].color = StateColors[State];
            }

            Animator.SetInteger("State", State);
            Animator.SetTrigger("NewState");
        }

        public void Die()
        {
            // Trails are detached before the die callback runs, so they stay in the world behind
            // the dead rider.
            HandleTrails();

            Animator.SetTrigger("Die");

            dieAction?.Invoke();
        }

        private void HandleTrails()
        {
            Trails.Add(TrailFront);
            Trails.Add(TrailRear);

            TrailFront.transform.SetParent(null);
            TrailRear.transform.SetParent(null);

            // Each death adds two trails, so past ten the oldest pair is destroyed, leaving ten.
            if (Trails.Count > 10)
            {
                Destroy(Trails[0]);
                Trails.RemoveAt(0);
                Destroy(Trails[0]);
                Trails.RemoveAt(0);
            }
        }

        public void ToggleDirection(bool sharpCurve = false)
        {
            SetDirection(!left, sharpCurve);
        }

        public void SetDirection(bool turnLeft, bool sharpCurve = false)
        {
            // Uses the airborne flag from the last UpdatePlayer, so input during a jump is dropped
            // rather than queued.
            if (isAirborn)
            {
                return;
            }
            
            Vector3 oldTargetDirection = targetDirection;
            targetDirection = sharpCurve ? Strong : Normal;
            left = turnLeft;
            // Clears particle emission until the next UpdatePlayer sets it from the new turn
            // angle.
            HandleAngle(0);

            if (!left)
            {
                targetDirection.x *= -1f;
                Animator.SetTrigger("TurnLeft");
            }
            else
            {
                Animator.SetTrigger("TurnRight");
            }
        }

        private void HandleAngle(float angle)
        {
            if (ParticleSystem == null)
            {
                return;
            }

            var em = ParticleSystem.emission;
            em.rateOverTimeMultiplier = angle * RotationParticleFactor;
        }

        public void SetPlayerCharacter(string Id)
        {
            // Re-selecting the current skin does nothing, which also skips the list walk.
            if (_skinId == Id)
            {
                return;
            }

            _skinId = Id;
            bool found = false;
            for (int i = 0; i < CharacterList.Length; i++)
            {
                // Exactly the entries whose GameObject name equals Id end up active, and all
                // others are turned off.
                CharacterList[i].SetActive(CharacterList[i].name == Id);
                if (CharacterList[i].activeSelf)
                {
                    found = true;
                }
            }

            if (!found)
            {
                Debug.LogError("SetPlayerCharacter with id " + Id + " did not work. Id not found!");
                // On an unknown Id the first character in the list is shown instead.
                CharacterList[0].SetActive(true);
            }
        }
    }
}
