using UnityEngine;

namespace Consts
{
	/// <summary>
	/// Fixed game settings. Gears are indexed 0 D, 1 N, 2 R, 3 P as GearButton lays them out.
	/// </summary>
	public static class MetaInfo
	{
		public static bool debugFrame = false;
		public static bool debugRecord = false;
		public static bool debugStageOpen = false;
		public static int multiGhostIndex = 0;

		public static int startGear = 3;
		public static float toZeroHandleValue = 20f;
		public static float crashImmunDistance = 30f;
		public static float patrolCarDelay = 1f;

		public static string[] playerCarList = { "Car_01", "Car_02", "Car_03", "Car_04" };

		// [car, Car_Collider child]: the four corner colliders of each car.
		public static Vector3[,] playerCarAreaList = {
			{ new Vector3(-0.9f, 0, 2f), new Vector3(0.9f, 0, 2f), new Vector3(-0.9f, 0, -2f), new Vector3(0.9f, 0, -2f) },
			{ new Vector3(-0.9f, 0, 2.2f), new Vector3(0.9f, 0, 2.2f), new Vector3(-0.9f, 0, -2.2f), new Vector3(0.9f, 0, -2.2f) },
			{ new Vector3(-1f, 0, 2.4f), new Vector3(1f, 0, 2.4f), new Vector3(-1f, 0, -2.4f), new Vector3(1f, 0, -2.4f) },
			{ new Vector3(-1.1f, 0, 2.8f), new Vector3(1.1f, 0, 2.8f), new Vector3(-1.1f, 0, -2.8f), new Vector3(1.1f, 0, -2.8f) },
		};

		// [car, 2i] position and [car, 2i+1] euler angles of LeftCamera, RightCamera and BackCamera.
		public static Vector3[,] playerCarCameraList = {
			{ new Vector3(-3f, 2f, 0), new Vector3(20, 90, 0), new Vector3(3f, 2f, 0), new Vector3(20, 270, 0), new Vector3(0, 3f, -6f), new Vector3(20, 0, 0) },
			{ new Vector3(-3f, 2f, 0), new Vector3(20, 90, 0), new Vector3(3f, 2f, 0), new Vector3(20, 270, 0), new Vector3(0, 3f, -6.5f), new Vector3(20, 0, 0) },
			{ new Vector3(-3.2f, 2.2f, 0), new Vector3(20, 90, 0), new Vector3(3.2f, 2.2f, 0), new Vector3(20, 270, 0), new Vector3(0, 3.2f, -7f), new Vector3(20, 0, 0) },
			{ new Vector3(-3.5f, 2.5f, 0), new Vector3(20, 90, 0), new Vector3(3.5f, 2.5f, 0), new Vector3(20, 270, 0), new Vector3(0, 3.5f, -8f), new Vector3(20, 0, 0) },
		};
	}
}
