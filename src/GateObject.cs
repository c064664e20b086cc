/*
 * Opens and closes a gate through its Animator's "isOpen" flag while a collider on the "Player"
 * layer is inside its trigger. Each frame it also checks its first child: when that child is on
 * the "HitObject" layer and the gate's local z rotation lies between 270 and 360 degrees, it plays
 * a sound effect.
 */
using UnityEngine;

public class GateObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        }

        else if (Input.GetKeyDown(KeyCode.S))
        {
        }

        if(this.transform.childCount>0)
        {
            if (transform.GetChild(0).gameObject.layer == LayerMask.NameToLayer("HitObject"))
            {
                // localEulerAngles.z is reported in the 0–360 range, so these two checks select
                // rotations strictly between 270 and 360; for example, 300 passes and 90 does not.
                if (transform.localEulerAngles.z > 270.0f)
                {
                    if (transform.localEulerAngles.z < 360.0f)
                    {
                        // The clip starts only when it is not already playing, so it is not
                        // restarted on every frame while the angle stays in range.
                        if(!MonoSingleton<AudioManager>.Instance.IsPlayingSFX("Sounds/SFX/Sn4"))
                            MonoSingleton<AudioManager>.Instance.PlaySFX("Sounds/SFX/Sn4");
                    }
                }
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            GetComponent<Animator>().SetBool("isOpen", true);
        }
    }

    /// <summary>
    /// Sets the flag to true again on each physics step while the player remains inside the
    /// trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            GetComponent<Animator>().SetBool("isOpen", true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            GetComponent<Animator>().SetBool("isOpen", false);
        }
    }
}
