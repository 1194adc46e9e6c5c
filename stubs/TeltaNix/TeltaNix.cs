// Stand-ins for the TeltaNix SDK (ads, cross-promotion, localization): they say what was asked for.
using UnityEngine;

namespace TeltaNix.DiffuseX
{
	public class DiffuseManager : MonoBehaviour
	{
		public static DiffuseManager instance;

		void Awake()
		{
			instance = this;
		}

		public bool Diffuse(DiffuseResponse response, int count)
		{
			Debug.Log("[DiffuseManager] no promotion to show");
			return false;
		}

		public void ShowThumb(ThumbPosition position)
		{
			Debug.Log("[DiffuseManager] show thumb at " + position);
		}

		public void HideThumb()
		{
			Debug.Log("[DiffuseManager] hide thumb");
		}
	}
}

namespace TeltaNix.Localization
{
	public class LocalizationManager : MonoBehaviour
	{
		public static LocalizationManager instance;
		bool isReady;

		void Awake()
		{
			instance = this;
		}

		void Start()
		{
			isReady = true;
		}

		public bool IsReady()
		{
			return isReady;
		}
	}
}

namespace TeltaNix.Http
{
	public class WWWRequest
	{
	}
}

public static class NativePlugin
{
	public static void ShowBannerAd()
	{
		Debug.Log("[NativePlugin] banner ad");
	}

	public static void ShowInsertAd()
	{
		Debug.Log("[NativePlugin] interstitial ad");
	}
}
