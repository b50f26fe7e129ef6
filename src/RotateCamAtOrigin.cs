/*
 * Orbits this object around the TargetLookAt transform, using touch input on Android and iOS and
 * the mouse on other platforms. Each LateUpdate reads input into accumulated yaw and pitch angles
 * and a desired distance. It then smooths the distance, places a point on a sphere around the
 * target, and eases the transform toward that point while facing the target. Start must run first,
 * because Reset sets the starting angles and distance.
 */
using System;

[System.Serializable()]
public partial class RotateCamAtOrigin : UnityEngine.MonoBehaviour
{
	public RotateCamAtOrigin()
	{
		Distance = 5f;
		DistanceMin = 3f;
		DistanceMax = 10f;
		X_MouseSensitivity = 5f;
		Y_MouseSensitivity = 5f;
		MouseWheelSensitivity = 5f;
		Y_MinLimit = -40f;
		Y_MaxLimit = 80f;
		XY_TouchSensitivity = 0.3f;
		TouchZoomSensitivity = 0.15f;
		DistanceSmooth = 0.05f;
		desiredPosition = UnityEngine.Vector3.zero;
		X_Smooth = 0.05f;
		Y_Smooth = 0.1f;
		position = UnityEngine.Vector3.zero;
	}

	public virtual void Start()
	{
		// Clamped before it is stored, so Reset always restores an in-range distance.
		Distance = UnityEngine.Mathf.Clamp(Distance, DistanceMin, DistanceMax);
		startingDistance = Distance;
		Reset();
	}

	public virtual void LateUpdate()
	{
		if (TargetLookAt == null)
		{
			return;
        }
		// The order matters: input updates the angles and desired distance, which are then turned
		// into a position, which is then eased toward.
		HandlePlayerInput();
		CalculateDesiredPosition();
		UpdatePosition();
	}

	public virtual void HandlePlayerInput()
	{
		var deadZone = 0.01f;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android
                || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            if (UnityEngine.Input.touchCount == 1 && UnityEngine.Input.touches[0].phase == UnityEngine.TouchPhase.Moved)
            {
                mouseX = (mouseX + (UnityEngine.Input.touches[0].deltaPosition.x * XY_TouchSensitivity));
                // Vertical drag is subtracted, so its sign is inverted relative to horizontal
                // drag.
                mouseY = (mouseY - (UnityEngine.Input.touches[0].deltaPosition.y * XY_TouchSensitivity));
            }
            // Pitch is clamped every frame, even without input; with the defaults it stays within
            // -40 to 80 degrees.
            mouseY = ClampAngle(mouseY, Y_MinLimit, Y_MaxLimit);
            if (UnityEngine.Input.touchCount == 2 && UnityEngine.Input.touches[0].phase == UnityEngine.TouchPhase.Moved)
            {
                var deltaPosition = UnityEngine.Input.touches[0].deltaPosition;
                // Only the first finger's vertical delta drives zoom, and deltas inside the dead
                // zone are ignored.
                if (deltaPosition.y < -deadZone || (deltaPosition.y > deadZone))
                {
                    // The zoom is based on the current smoothed Distance; for example, 5 - (10 *
                    // 0.15) = 3.5.
                    desiredDistance = UnityEngine.Mathf.Clamp(Distance - (deltaPosition.y * TouchZoomSensitivity), DistanceMin, DistanceMax);
                }
            }
        }
        else
        {
            if (UnityEngine.Input.GetMouseButton(1))
            {
                mouseX = (mouseX + (UnityEngine.Input.GetAxis("Mouse X") * X_MouseSensitivity));
                mouseY = (mouseY - (UnityEngine.Input.GetAxis("Mouse Y") * Y_MouseSensitivity));
            }
            mouseY = ClampAngle(mouseY, Y_MinLimit, Y_MaxLimit);
            if (UnityEngine.Input.GetMouseButton(2) && ((UnityEngine.Input.GetAxis("Mouse Y") < -deadZone)
                || (UnityEngine.Input.GetAxis("Mouse Y") > deadZone)))
            {
                desiredDistance = UnityEngine.Mathf.Clamp(Distance - (UnityEngine.Input.GetAxis("Mouse Y") * MouseWheelSensitivity),
                                                          DistanceMin, DistanceMax);
            }
            if (((UnityEngine.Input.GetAxis("Mouse ScrollWheel") < -deadZone)
                || (UnityEngine.Input.GetAxis("Mouse ScrollWheel") > deadZone)))
            {
                // With a scroll axis value of 0.1, the result is 5 - (0.1 * 5) = 4.5, clamped to
                // the range 3 to 10.
                desiredDistance = UnityEngine.Mathf.Clamp(Distance - (UnityEngine.Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity),
                                                          DistanceMin, DistanceMax);
            }
        }
	}

	public virtual void CalculateDesiredPosition()
	{
		// velocityDistance carries the damping velocity between frames.
		Distance = UnityEngine.Mathf.SmoothDamp(Distance, desiredDistance, ref velocityDistance, DistanceSmooth);
		desiredPosition = CalculatePosition(mouseY, mouseX, Distance);
	}

	/// <summary>
	/// The first argument is pitch about X and the second is yaw about Y. With zero angles, the
	/// offset (0, 0, -distance) sits directly behind the target along -Z.
	/// </summary>
	public virtual UnityEngine.Vector3 CalculatePosition(float rotationX, float rotationY, float distance)
	{
		var direction = new UnityEngine.Vector3(0, 0, -distance);
		var rotation = UnityEngine.Quaternion.Euler(rotationX, rotationY, 0);
		return TargetLookAt.position + (rotation * direction);
	}

	public virtual void UpdatePosition()
	{
		var posX = UnityEngine.Mathf.SmoothDamp(position.x, desiredPosition.x, ref velX, X_Smooth);
		var posY = UnityEngine.Mathf.SmoothDamp(position.y, desiredPosition.y, ref velY, Y_Smooth);
		// Z reuses X_Smooth, so both horizontal axes ease at the same rate.
		var posZ = UnityEngine.Mathf.SmoothDamp(position.z, desiredPosition.z, ref velZ, X_Smooth);
		position = new UnityEngine.Vector3(posX, posY, posZ);
		this.transform.position = position;
		this.transform.LookAt(TargetLookAt);
	}

	public virtual void Reset()
	{
		mouseX = 0;
		mouseY = 10;
		Distance = startingDistance;
		desiredDistance = Distance;
	}

	public virtual float ClampAngle(float angle, float min, float max)
	{
		// Wraps the angle into the range -360 to 360 before clamping; for example, 725 becomes 365
		// and then 5.
		while (((angle < -360) || (angle > 360)))
		{
			if (angle < -360)
			{
				angle += 360;
			}
			if (angle > 360)
			{
				angle -= 360;
			}
		}

		return UnityEngine.Mathf.Clamp(angle, min, max);
	}
}
