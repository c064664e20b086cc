/*
 * When a Player-layer collider enters the trigger, lifts the parent object one level up the
 * hierarchy, refreshes the mission on the GameView object, plays a sound, then destroys that
 * parent.
 */
using UnityEngine;

public class CrossObject : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            transform.parent.parent = transform.parent.parent.parent; //게임뷰에 직접 포함시키기.
            GameObject.Find("GameView").GetComponent<GameView>().RefreshMission(false, true);

            MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn9", 0f, 0f, false);

            // Destroying the parent also destroys this object, since it is the parent's child.
            Object.Destroy(transform.parent.gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {

    }

    void OnTriggerExit(Collider other)
    {

    }
}
