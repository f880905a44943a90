/*
 * Camera setup for the kitchen scene: the camera follows the binder's camera target at a fixed x,
 * and pointer drags move that target along z. Each mouse-down event drops the inputs tracked so
 * far, subscribes to every non-null active input, and sets the mode from their count: one means
 * move, two means zoom, and anything else means idle. A released input unsubscribes itself and
 * lowers the count, so the mode follows as fingers lift. Binder.Instance must exist before
 * Initialize, which reads its camera target.
 */
using System.Collections.Generic;
using UnityEngine;
using WELTENEX;

namespace IdleKitchen
{
	public class IdleKitchenCameraConfig : OffsetCameraConfig
	{
		private enum State
		{
			Idle,
			Move,
			Zoom
		}

		public float yEffector = 0.1f;
		public float xPos = 0f;

		private State state = State.Idle;

		private List<MouseInputData> inputDatas = new List<MouseInputData>();

		public override float GetMoveSpeedAbs ()
		{
			return 1f;
		}

		public override float GetMoveSpeedRel ()
		{
			return 10f;
		}

		public override float GetRotationSpeedRel ()
		{
			return 10f;
		}

		public override Vector3 GetTargetPosition ()
		{
			Vector3 pos = base.GetTargetPosition ();
			// x is pinned to xPos whatever the target's own x is, so only the other axes follow
			// the target.
			pos.x = xPos;
			return pos;
		}

		public override void Initialize ()
		{
			base.Initialize ();
			AppBinder.Input.OnMouseDown += OnMouseDown;
			SetTargetTransform (Binder.Instance.CameraTarget);
		}

		private void OnMouseDown (MouseInputData[] mouseInputDatas, MouseInputData newData)
		{
			ResolveCurrentState ();
			HandleNewInput (mouseInputDatas);
			CheckState ();
		}

		private void ResolveCurrentState ()
		{
			// RemoveInput also drops each input from the list and re-checks the state, so the loop
			// runs backwards.
			for (int i = inputDatas.Count - 1; i >= 0; i--)
			{
				RemoveInput (inputDatas [i]);
			}

			// The loop has already emptied the list, so this only guarantees a clean start.
			inputDatas.Clear ();
		}

		private void HandleNewInput (MouseInputData[] mouseInputDatas)
		{
			for (int i = 0; i < mouseInputDatas.Length; i++)
			{
				// Null entries in the input array are skipped and never counted toward the mode.
				if (mouseInputDatas [i] != null)
				{
					RegisterInput (mouseInputDatas [i]);
					inputDatas.Add (mouseInputDatas [i]);
				}
			}
		}

		private void CheckState ()
		{
			if (inputDatas.Count == 1)
			{
				state = State.Move;
			}
			else if (inputDatas.Count == 2)
			{
				state = State.Zoom;
			}
			else
			{
				state = State.Idle;
			}
		}

		private void RegisterInput (MouseInputData input)
		{
			input.Moved += InputOnMoved;
			input.Released += RemoveInput;
		}

		private void RemoveInput (MouseInputData input)
		{
			input.Moved -= InputOnMoved;
			input.Released -= RemoveInput;
			inputDatas.Remove (input);
			CheckState ();
		}

		private void InputOnMoved (MouseInputData mouseInputData, Vector2 diff)
		{
			if (state == State.Move)
			{
				Move (diff);
			}
			else if (state == State.Zoom)
			{
				Zoom ();
			}
		}

		private void Move (Vector2 direction)
		{
			// Only the vertical drag is used: a 50 px drag with yEffector 0.1 moves the target 5
			// units along z.
			TargetTransform.position += new Vector3 (0f, 0f, direction.y * yEffector);
		}

		private void Zoom ()
		{

		}
	}
}
