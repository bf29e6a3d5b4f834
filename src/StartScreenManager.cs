/*
 * On Awake it removes the download button if one is set; on Start it scales the background sprite
 * to fill the screen width.
 */
using System;
using UnityEngine;

public class StartScreenManager : MonoBehaviour
{
	public GameObject person;

	public GameObject background;

	public GameObject downloadApkBuildButton;

	private void Awake()
	{
		if (this.downloadApkBuildButton != null)
		{
			UnityEngine.Object.Destroy(this.downloadApkBuildButton);
		}
	}

	private void Start()
	{
		print("START SCREEN MANAGER");
		this.ResizeBackground();
	}

	private void ResizeBackground()
	{
		if (this.background == null)
		{
			return;
		}
		Camera mainCamera = Camera.main;
		SpriteRenderer spriteRenderer = this.background.GetComponent<SpriteRenderer>();
		float x = spriteRenderer.bounds.size.x;
		float y = spriteRenderer.bounds.size.y;
		float worldScreenHeight = mainCamera.orthographicSize * 2f;
		print("worldScreenHeight:" + worldScreenHeight);
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		print("worldScreenWidth:" + worldScreenWidth);
		// Bounds are in world size, so the factor multiplies the current scale on both axes to
		// keep proportions, plus a 3% margin. Example: orthographic size 3.7 gives height 7.4, and
		// at 1920x1080 the width is about 13.16. A 10-wide sprite then scales by about 1.316,
		// which becomes 1.355 with the margin.
		float scale = worldScreenWidth / x;
		this.background.transform.localScale = new Vector2(this.background.transform.localScale.x * scale, this.background.transform.localScale.y * scale) * 1.03f;
		print("TRANSO");
	}

	public void OpenDownloadBuildUrl()
	{
	}
}
