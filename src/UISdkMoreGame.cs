/*
 * Fills the grid of more-game slots from MoreGames data and hides the unused slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISdkMoreGame : MonoBehaviour {
	public GameObject thisGame;
	public GameObject secondGame;	// NEW TITLE대신 이젠 메인게임도 나옴
	public GameObject[] banners;
	public GameObject[] dots;
	private float timer;
	private int _index;
	public GameObject[] allIconObj;

	void InitUI(){
		InitPage();//전체게임보기를 초기화 합니다.
	}

	void InitPage(){
		// Slots below count get their icon, title and description by index. Slots at or above
		// count are deactivated.
		int count = MoreGames.count;
		for(int i=0; i<allIconObj.Length; i++){
			if(i<count){
				GameObject newIcon = allIconObj[i];
				newIcon.transform.Find("Icon").GetComponent<RawImage>().texture = MoreGames.Instance.GetNormalIconTexture(i);
				newIcon.transform.Find("Title").GetComponent<Text>().text = MoreGames.Instance.GetMoreGameTitle(i);
				newIcon.transform.Find("Des").GetComponent<Text>().text = MoreGames.Instance.GetMoreGameDes(i);
			}else{
				allIconObj[i].SetActive(false);
			}
		}
	}

	void Start()
	{
		InvokeRepeating("UpdateBanner", 2f, 2f);
		InvokeRepeating("CheckDot", 0f, 0.5f);
		InitUI();
	}

	void Update ()
	{
	}
	
	public void ClickIconURL(GameObject _obj)
	{
		// Takes the game index from the object name after its fourth character, so "Item5" gives
		// 5. int.Parse throws if the rest is not a number.
		int num = int.Parse(_obj.name.Substring(4));
		MoreGames.Instance.ClickUrl(num);
	}

	private void UpdateBanner()
	{
	}

	// 도트 삽입
	private void CheckDot()
	{
	}
	
	private void ClickBannerURL(GameObject obj)
	{
		// Same naming rule from the sixth character on, so "Banner2" gives special URL 2.
		int num = int.Parse (obj.name.Substring (6));
		MoreGames.Instance.ClickSpecialUrl (num);
	}

	public void OnBtnCloseClick()
	{
		MoreGames.Instance.CloseMoreGames ();
	}
}
