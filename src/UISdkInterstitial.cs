/*
 * Runs a three-page picture carousel with the same timer in each frame. UpdateScroll steps a
 * horizontal offset through the positions 892, 0 and -892, and sets the page dots and the static
 * _index to match. UpdateCurGamePage then uses _index to fill the icon and title from MoreGames,
 * and the comment count from pinglunNum. OnEnable fills pinglunNum with three random counts, then
 * starts Init, which loads the big pictures and resets the offset to the first page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UISdkInterstitial : MonoBehaviour {
	// 싱글톤.
	static private      UISdkInterstitial _instance = null;
	static public UISdkInterstitial  Instance
	{
		get { return _instance; }
	}

	[HideInInspector]public GameObject thisGame;
	[HideInInspector]public GameObject[] sprites;
	[HideInInspector]public GameObject[] dots;
	[HideInInspector]public GameObject iconObj;
	[HideInInspector]public GameObject btnDownload;
	[HideInInspector]public GameObject btnClose;
	[HideInInspector]public GameObject lable_gameName;
	[HideInInspector]public GameObject lable_pinglunNum;
	[HideInInspector]public bool isQuit;

	/// <summary>
	/// Slide speed in local units per second. It is multiplied by unscaledDeltaTime, so a slide
	/// keeps moving even when timeScale is 0.
	/// </summary>
	private float bounceFri = 3000f; // 3000 UNSCALED


	private float timer;
	[HideInInspector]public GameObject[] bigPic;		// 빅픽쳐 이미지 게임오브젝트
	[HideInInspector]public string[] bigURL;			// 빅픽쳐 이미지 url

	public Transform content;			//Content 트랜스폰
	public float distance;				//滑动距离
	private Vector3 contentVec;
	public float time;					//计时
	public Image dot1;					// 도트
	public Image dot2;
	public Image dot3;
	string[] pinglunNum = new string[3];

	public RawImage[] pop_image;
	public RawImage pop_icon;
	public Text pop_name;
	public Text pop_pinglun;
	/// <summary>
	/// Static, so every instance shares it. It stays in 0–2 and indexes pinglunNum and the
	/// MoreGames banner data.
	/// </summary>
	public static int _index;


	
	void Start ()
	{
		_instance = this;
		InvokeRepeating("UpdateCurBanner", 2f, 2f);
		InvokeRepeating("CheckDot", 0f, 0.5f);
	}

	void Update ()
	{
		UpdateScroll();
	}

	void UpdateCurBanner()
	{
	}
	void OnEnable(){
		time = 0;
		//初始化颗粒数
		for(int i=0; i<3; i++){
			pinglunNum[i] = GetPinglunNum();
		}
		StartCoroutine (Init());
	}
	void OnDisable(){
		_index = 0;
		time = 0;
	}

	public void UpdateScroll()
	{
		// The cycle timer uses scaled deltaTime, so the page schedule stops while timeScale is 0.
		time +=Time.deltaTime;

		// After 3 s the offset slides from 892 to 0. At 3000 units per second that takes about 0.3
		// s. The gray dot marks the current page.
		if(time>3 && distance>0){
			distance -= Time.unscaledDeltaTime * bounceFri;
			if(distance<0){
				distance = 0;
			}
			dot1.color = Color.white;
			dot2.color = Color.gray;
			dot3.color = Color.white;
			_index = 1;
		}
		//滑动1-2
		if(time > 6 && time < 9){
			// Between 6 and 9 s the offset slides on to -892, the third page, and is clamped
			// there.
			distance -= Time.unscaledDeltaTime * bounceFri;
			if(distance<-892){
				distance = -892;
			}
			dot1.color = Color.white;
			dot2.color = Color.white;
			dot3.color = Color.gray;
			_index = 2;
		}
		//回弹
		if(time>9){
			// After 9 s the offset snaps back to the first page and the cycle restarts from 0.
			distance = 892;
			dot3.color = Color.white;
			dot2.color = Color.white;
			dot1.color = Color.gray;
			time = 0;
			_index = 0;
		}
		
		contentVec = new Vector3(distance,0,0);
		content.localPosition = contentVec;
		UpdateCurGamePage();
	}

	IEnumerator Init(){
		// Waits 0.1 s before reading MoreGames.Instance.big_sprite, which must hold at least
		// pop_image.Length entries.
		yield return new WaitForSeconds(0.1f);
		for(int i=0; i<pop_image.Length; i++){
			pop_image[i].texture = MoreGames.Instance.big_sprite[i];
		}
		//初始化pop_image 位置和dot 位置
		distance = 892;
		_index = 0;
		contentVec = new Vector3(distance,0,0);
		content.localPosition = contentVec;
		dot1.color = Color.gray;
		dot2.color = Color.white;
		dot3.color = Color.white;
	}

	private void UpdateCurGamePage(){
		pop_icon.texture = MoreGames.Instance.GetBannerIconTexture(_index);
		pop_name.text = MoreGames.Instance.GetBannerTitle(_index);
		pop_pinglun.text = pinglunNum[_index];
	}

	//获取游戏评论数
	string GetPinglunNum(){
		// Gives 1000–4999. For example, 3047 gives f=3 and aa=47, formatted as "(3,047)".
		int x = Random.Range(1000,5000);
		int f = x/1000;
		int aa = x%1000;
		string temp ="("+f+","+aa.ToString("D3")+")";
		return temp;
	}

	// 도트 삽입
	private void CheckDot()
	{
	}


	public void OpenBigURL()
	{
		MoreGames.Instance.ClickSpecialUrl(_index);
	}

	private void OpenCurBannerUrl(GameObject _obj)
	{
		MoreGames.Instance.ClickSpecialUrl(_index);
	}

	public void QuitGame_BtnNo()
	{
		gameObject.SetActive(false);
	}

	public void QuitGame_BtnYes()
	{
		Application.Quit();
	}

	public void QuitGame_BtnMoreGame()
	{
		CytarenSdk.Instance.OpenMoreGame();
	}

	public void OnBtnCloseClick(GameObject _obj)
	{
		gameObject.SetActive(false);
	}

	public void OnDownloadClick()
	{
	}
}
