// Stand-in for the Standard Assets that the scripts use: cross-platform input, and the car's
// control and audio scripts that GameManager switches on and off. Driving is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		/// <summary>
		/// The axis values that the host sets, such as "Mouse X"; an unset axis reads 0.
		/// </summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
	}
}

namespace UnityStandardAssets.Vehicles.Car {
	public class CarUserControl : MonoBehaviour { }

	public class CarAudio : MonoBehaviour { }
}
