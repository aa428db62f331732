// Stand-in for the AdMob banner controller the menu scene holds: shows no ads, only keeps which banners would be up.
using UnityEngine;

/// <summary>
/// Menu and map banners. The menu banner, once asked for, is wanted until hidden
/// (OnShowBannerMenu); TurnOffWhenShowBar takes it down while a bar is open and says so
/// (getTurnOff), until ShowBannerMenu is asked for again.
/// </summary>
public class AdMobController : MonoBehaviour
{
	bool menuWanted;
	bool menuShown;
	bool mapShown;
	bool turnOff;

	/// <summary>Whether the menu banner would be on screen.</summary>
	public bool isBannerMenuShown { get { return menuShown; } }

	/// <summary>Whether the map banner would be on screen.</summary>
	public bool isBannerMapShown { get { return mapShown; } }

	public void ShowBannerMenu()
	{
		menuWanted = true;
		menuShown = true;
		turnOff = false;
	}

	public void HideBannerMenu()
	{
		menuWanted = false;
		menuShown = false;
	}

	/// <summary>True while the menu banner is asked for (shown, or taken down by a bar).</summary>
	public bool OnShowBannerMenu()
	{
		return menuWanted;
	}

	public void ShowBannerMap()
	{
		mapShown = true;
	}

	/// <summary>A bar opens over the menu: the banner goes down and stays down.</summary>
	public void TurnOffWhenShowBar()
	{
		turnOff = true;
		menuShown = false;
	}

	public bool getTurnOff()
	{
		return turnOff;
	}
}
