// A stand-in for the metaio SDK: the tracking values of the cards the host puts in view, and geo positions.
using System;
using System.Collections.Generic;
using UnityEngine;

public class metaioSDK : MonoBehaviour
{
	static readonly Dictionary<int, float[]> cardsInView = new Dictionary<int, float[]>();
	static double deviceLatitude, deviceLongitude;

	/// <summary>The current tracking configuration.</summary>
	public string trackingConfiguration;

	/// <summary>
	/// For a card in view writes translation x, y, z and rotation x, y, z, w into values and returns 1; else 0.
	/// </summary>
	public static float getTrackingValues(int cosID, float[] values)
	{
		float[] pose;
		if (!cardsInView.TryGetValue(cosID, out pose)) return 0;
		Array.Copy(pose, values, pose.Length);
		return 1;
	}

	/// <summary>Metres east (x) and north (y) of the device, z 0, by an equirectangular projection.</summary>
	public static void convertLLAToTranslation(double latitude, double longitude, float[] translation)
	{
		const double earthRadius = 6371000.0;
		double toRadians = Math.PI / 180.0;
		translation[0] = (float)(earthRadius * (longitude - deviceLongitude) * toRadians * Math.Cos(deviceLatitude * toRadians));
		translation[1] = (float)(earthRadius * (latitude - deviceLatitude) * toRadians);
		translation[2] = 0;
	}

	public void setTrackingConfigurationFromResource(string file)
	{
		trackingConfiguration = file;
		Debug.Log("tracking configuration: " + file);
	}

	// Host-facing: what the camera sees and where the device is.
	public static void putCardInView(int cosID, Vector3 translation, Quaternion rotation)
	{
		cardsInView[cosID] = new[] { translation.x, translation.y, translation.z, rotation.x, rotation.y, rotation.z, rotation.w };
	}

	public static void takeCardOutOfView(int cosID)
	{
		cardsInView.Remove(cosID);
	}

	public static void setDeviceLocation(double latitude, double longitude)
	{
		deviceLatitude = latitude;
		deviceLongitude = longitude;
	}
}
