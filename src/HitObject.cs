/*
 * When an object on the Player layer strikes this object, its animations stop. If it has a
 * Rigidbody, it is knocked away under gravity and removed two seconds later. All other callbacks
 * are empty.
 */
using UnityEngine;

public class HitObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // Animator and Animation are disabled so they stop driving the transform and physics
            // takes over.
            if (transform.parent.GetComponent<Animator>() != null)
            {
                transform.parent.GetComponent<Animator>().enabled = false;
            }
            if (transform.GetComponent<Animation>() != null)
            {
                transform.GetComponent<Animation>().enabled = false;
            }

            Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
            if(rigidbody != null)
            {
                rigidbody.useGravity = true;
                // The push follows the first contact's normal scaled by 350.
                rigidbody.AddForce(collision.contacts[0].normal * 350);
                // After the layer change, later Player collisions no longer pass the layer check
                // above.
                gameObject.layer = LayerMask.NameToLayer("HitEndObject");
                Destroy(gameObject, 2);
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
    }

    private void OnCollisionExit(Collision collision)
    {
    }
}
