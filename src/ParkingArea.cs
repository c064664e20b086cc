/*
 * Marks a parking spot that decides whether the player's car is parked in it. It counts
 * overlapping trigger colliders that are children of an object named "Car_Collider", and treats
 * the car as inside once four or more overlap and, when direction matters, the car faces within 90
 * degrees of the spot. Start finds the car and gear button, loads two materials and paints the
 * spot. Trigger enter and exit update the count, repaint and report to GameView. While the gear
 * cursor is 3 and the car is inside, Update either turns the spot with the car or removes the
 * spot.
 */
using UnityEngine;

public class ParkingArea : MonoBehaviour {

	private Material _normalMaterial;
	private Material _endMaterial;
	/// <summary>
	/// Number of car trigger colliders overlapping now: enter adds one, exit subtracts one, and
	/// targetInCollider needs at least 4.
	/// </summary>
	private int triggerEnterCount = 0;
	private GameObject targetobject;
	private GearButton gearButton;
	/// <summary>
	/// When true, the car must also face the spot's forward direction to count as inside.
	/// </summary>
	public bool _isDirection = true;
	/// <summary>
	/// Chooses the Update behaviour (turntable when true, one-shot removal when false); recolouring
	/// only happens when false.
	/// </summary>
	public bool _isRotate = true;
	private bool isClear;

	// Use this for initialization
	void Start () {
		// The car's facing is read from the first child of "Player", not from "Player" itself.
		targetobject = GameObject.Find ("Player").transform.GetChild(0).gameObject;
		gearButton = GameObject.Find ("btnGear").GetComponent<GearButton> ();
		if (_normalMaterial == null) {
			_normalMaterial = Resources.Load<Material> ("Materials/Line_Y");
		}
		if (_endMaterial == null) {
			_endMaterial = Resources.Load<Material> ("Materials/Line_G");
		}
		if (!_isRotate) {
			// On non-rotating spots the first child is shown only when direction is required.
			transform.GetChild (0).gameObject.SetActive (_isDirection);
		}
		SetMeterialColor ();
	}

	// Update is called once per frame
	void Update () {
		// Checked every frame, so the branch below repeats for as long as both conditions hold.
		if (gearButton.GetCursor () == 3 && targetInCollider ()) {
			if (_isRotate) {
				// Spot and car turn about the spot's own position at 10 degrees per second,
				// keeping them aligned; at 60 fps that is about 0.17 degrees a frame.
				transform.RotateAround (transform.position, Vector3.up, Time.deltaTime * 10);
				targetobject.transform.RotateAround (transform.position, Vector3.up, Time.deltaTime * 10);
				// The sound is started only when it is not already playing, so it does not restart
				// every frame.
				if(!MonoSingleton<AudioManager>.Instance.IsPlayingSFX("Sounds/SFX/Sn4"))
					MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn4");
			} else {
				transform.parent = transform.parent.parent;
				MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn9");
				Destroy (gameObject);
			}
			// Reports a cleared state with the second flag set; in the rotating case this is
			// called every frame.
			GameObject.Find ("GameView").GetComponent<GameView> ().RefreshMission (false, true);
		}
	}

	//체크 포인트의 색상을 바꾸는 함수
	void SetMeterialColor(){
		// Renderers are looked up on each child and, if a child has none, on that child's own
		// children, so two levels deep are painted.
		if (targetInCollider()) {
			if (!_isRotate) {
				for (int i = 0; i < transform.childCount; i++) {
					if (transform.GetChild (i).GetComponent<MeshRenderer> () != null) {
						transform.GetChild (i).GetComponent<MeshRenderer> ().material = _endMaterial;
					}else{
						for(int j = 0; j < transform.GetChild(i).childCount; j ++){
							if(transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>() != null){
								transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer> ().material = _endMaterial;
							}
						}
					}
				}
			}
		} else {
			if (!_isRotate) {
				for (int i = 0; i < transform.childCount; i++) {
					if (transform.GetChild (i).GetComponent<MeshRenderer> () != null) {
						transform.GetChild (i).GetComponent<MeshRenderer> ().material = _normalMaterial;
					}else{
						for(int j = 0; j < transform.GetChild(i).childCount; j ++){
							if(transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>() != null){
								transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer> ().material = _normalMaterial;
							}
						}
					}
				}
			}
		}
	}

	//체크 포인트 내부에 타겟이 존재하는지 검색하는 함수
	bool targetInCollider(){
		// Example: with 4 overlaps and the car turned 30 degrees from the spot, this is true; at
		// 120 degrees it is false unless _isDirection is off.
		return triggerEnterCount >= 4 &&
			(!_isDirection || (_isDirection && Vector3.Angle (targetobject.transform.forward, transform.forward) < 90));
	}

	//차량 콜라이더와 충돌시 체크 포인트 내 차량 검색상태를 검색하는 함수
	void OnTriggerEnter (Collider other)
	{
		// Only colliders whose parent is named "Car_Collider" are counted; other objects entering
		// are ignored.
		if (other.transform.parent.name == "Car_Collider") {
			triggerEnterCount++;
			SetMeterialColor ();
			GameObject.Find ("GameView").GetComponent<GameView> ().RefreshMission (targetInCollider (), false);
		}
	}
	void OnTriggerStay (Collider other)
	{
	}
	void OnTriggerExit (Collider other) {
		if (other.transform.parent.name == "Car_Collider") {
			triggerEnterCount--;
			SetMeterialColor ();
			GameObject.Find ("GameView").GetComponent<GameView> ().RefreshMission (targetInCollider (), false);
		}
	}

	void OnCollisionEnter (Collision collision){
		// The collision callbacks only log the other object's layer.
		Debug.Log (collision.gameObject.layer);
	}
	void OnCollisionStay (Collision collision){
		Debug.Log (collision.gameObject.layer);
	}
	void OnCollisionExit (Collision collision){
		Debug.Log (collision.gameObject.layer);
	}
}
