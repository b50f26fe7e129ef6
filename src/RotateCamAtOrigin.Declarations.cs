/// <summary>
/// Orbits the camera around TargetLookAt: the settings shown in the inspector, and the orbit state.
/// </summary>
public partial class RotateCamAtOrigin
{
	public UnityEngine.Transform TargetLookAt;
	public float Distance;
	public float DistanceMin;
	public float DistanceMax;
	public float X_MouseSensitivity;
	public float Y_MouseSensitivity;
	public float MouseWheelSensitivity;
	public float Y_MinLimit;
	public float Y_MaxLimit;
	public float XY_TouchSensitivity;
	public float TouchZoomSensitivity;
	public float DistanceSmooth;
	public float X_Smooth;
	public float Y_Smooth;

	private float mouseX;
	private float mouseY;
	private float startingDistance;
	private float desiredDistance;
	private float velocityDistance;
	private float velX;
	private float velY;
	private float velZ;
	private UnityEngine.Vector3 desiredPosition;
	private UnityEngine.Vector3 position;
}
