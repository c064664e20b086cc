/*
 * Turns pointer presses and drags into a four-position gear selector. The pointer position is
 * scaled to a 1280x720 reference and converted to local space, and the cursor follows it
 * vertically within the slot range. Each move picks a gear by midpoint bands, shows that gear's
 * image, plays a sound on change and updates the camera control button. On release the cursor
 * snaps to its slot and the game view refreshes. Press and drag input is ignored while time is
 * paused.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GearButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public GameObject _objCursor;                       //기어 커서
    public List<GameObject> _imgGear;        //기어               

    private GameView _gameView;
    private int _cursorIndex;  //초기 기어
    
    private bool _isClick;

    private List<int> _listGear;

    /// <summary>
    /// Sets the starting gear from Consts.MetaInfo and gives one slot y position per gear index
    /// 0–3; the entries of _imgGear must line up with these indexes.
    /// </summary>
    public GearButton()
    {
        _cursorIndex = Consts.MetaInfo.startGear;

        _listGear = new List<int>();
        _listGear.Add(-96);
        _listGear.Add(-32);
        _listGear.Add(32);
        _listGear.Add(96);
    }

    // Start is called before the first frame update
    void Start()
    {
        _gameView = MonoSingleton<UIManager>.Instance.GetView<GameView>();

        for (int i = 0; i < _imgGear.Count; i++)
        {
            _imgGear[i].SetActive(i == _cursorIndex);
        }

        _objCursor.transform.localPosition = new Vector3(29, _listGear[_cursorIndex], 0);
        
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    #region interface
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.timeScale == 0)
            return;
        _isClick = true;
        // Scales screen pixels to a 1280x720 reference; for example, x=960 on a 1920-wide screen
        // becomes 640.
        Vector2 mousePos = new Vector2(eventData.position.x*1280 / Screen.width, eventData.position.y*720 / Screen.height);
        MoveObject(mousePos);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Time.timeScale == 0)
            return;
        if (!_isClick)
            return;
        Vector2 mousePos = new Vector2(eventData.position.x*1280 / Screen.width, eventData.position.y*720 / Screen.height);
        MoveObject(mousePos);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A null event only clears the press state, without moving the cursor or refreshing the
        // view.
        if (eventData == null)
        {
            _isClick = false;
            return;
        }

        if (Time.timeScale == 0)
        {
            _isClick = false;
            return;
        }
           
        if (!_isClick)
            return;        
        _isClick = false;
        Vector2 mousePos = new Vector2(eventData.position.x*1280 / Screen.width, eventData.position.y*720 / Screen.height);
        
        MoveObject(mousePos, true);
    
        _gameView.Refresh();
    }

    #endregion //the end of interface    

    public int GetCursor()
    {
        return _cursorIndex;
    }
    
    private void MoveObject(Vector3 position, bool pointerUp = false)
    {
        int highGear = 0;
        Vector3 localPos = transform.InverseTransformPoint(position);
        // Clamping keeps the cursor between the lowest and highest slots, -96 and 96.
        localPos.y = Mathf.Clamp(localPos.y, _listGear[0], _listGear[_listGear.Count - 1]);
        _objCursor.transform.localPosition = new Vector3(29, localPos.y, 0);
        
        for (int i = 0; i < _listGear.Count; i++)
        {
            // The last gear needs no midpoint test and takes any position that passed all earlier
            // tests.
            if (i == _listGear.Count - 1)
            {
                highGear = i;
                break;
            }
            
            // A gear is chosen when the cursor is below the midpoint to the next slot, e.g. y=0
            // is not below (-32+32)/2=0, so it falls to gear 2.
            if (_objCursor.transform.localPosition.y < (_listGear[i] + _listGear[i+1]) / 2)
            {
                highGear = i;
                break;
            }
        }
        if (_cursorIndex != highGear)
            MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn23");

        CameraControlButton _cameraControlButton = GameObject.Find("btnCameraControl").GetComponent<CameraControlButton>();
		_cameraControlButton.SetCameraTransform();
        
        _cursorIndex = highGear;

        for (int i = 0; i < _imgGear.Count; i++)
        {
            _imgGear[i].SetActive(i == _cursorIndex);
        }
        if (pointerUp)
        {
            // The cursor snaps to the exact slot only on release; during a drag it stays where the
            // pointer is.
            _objCursor.transform.localPosition = new Vector3(29, _listGear[_cursorIndex], 0);
        }
    }
}
