/*
 * A pickup that reacts to a collider on the Player layer. It reports its type and index to the
 * GameView, spawns particle effects at its first child, then destroys itself. Enter and Stay run
 * the same steps, so a life item ignored on entry can still be taken later while the player
 * remains inside the trigger.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{
    public enum ItemType
    {
        coin,
        life,
        star
    }
    public ItemType type;
    public int itemIndex;
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so this flag stops a second trigger call
    /// in the same frame from awarding the item again.
    /// </summary>
    private bool isDestroy = false;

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
        if (isDestroy) return;

        if (other.gameObject.layer != LayerMask.NameToLayer("Player")) return;
        // A life is taken only when the crash count is non-zero. Otherwise the item stays, and
        // Stay retries it each physics step.
        if (type == ItemType.life && MonoSingleton<UIManager>.Instance.GetView<GameView>().GetCrashCount() == 0) return;

        // The view is looked up by the object name GameView here, while the crash check goes
        // through the UI manager.
        UnityEngine.GameObject.Find("GameView").GetComponent<GameView>().GetItem(type, itemIndex);
        // Effects use child 0's position and rotation, so the prefab needs at least one child.
        if (type == ItemType.coin) GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Coin_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        if (type == ItemType.star) GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Star_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        // A life pickup spawns two effects.
        if (type == ItemType.life)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Life_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Star_Add2"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        }
        isDestroy = true;
        Destroy(transform.gameObject);
    }

    private void OnTriggerStay(Collider other)
    {
        if (isDestroy) return;

        if (other.gameObject.layer != LayerMask.NameToLayer("Player")) return;
        // Same life rule as on entry. This repeat lets a player already inside the trigger collect
        // the life once a crash has been counted.
        if (type == ItemType.life && MonoSingleton<UIManager>.Instance.GetView<GameView>().GetCrashCount() == 0) return;

        UnityEngine.GameObject.Find("GameView").GetComponent<GameView>().GetItem(type, itemIndex);
        if (type == ItemType.coin) GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Coin_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        if (type == ItemType.star) GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Star_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        if (type == ItemType.life)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Life_Add"), transform.GetChild(0).position, transform.GetChild(0).rotation);
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particle/Particle_Item_Star_Add2"), transform.GetChild(0).position, transform.GetChild(0).rotation);
        }
        isDestroy = true;
        Destroy(transform.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {

    }
}
