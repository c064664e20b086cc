/*
 * Keeps one particle instance alive as this object's child. On each frame where the owning view is
 * the top UI view and the object has no child, it spawns the prefab under this transform, which
 * limits it to one copy at a time.
 */
using UnityEngine;

public class ParticleGenerator : MonoBehaviour
{
    public GameObject particle;
    public ViewBase viewBase;
    public Rect viewRect = Rect.zero;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (viewBase == null)
        {
            return;
        }
        if (particle == null)
        {
            return;
        }
        if(MonoSingleton<UIManager>.Instance.IsTopView(viewBase._viewName))
        {
            if (transform.childCount < 1)
            {
                // Rect.zero means there is no area limit. Otherwise the world position's x and y
                // must lie inside viewRect.
                if (viewRect == Rect.zero || (viewRect != Rect.zero && viewRect.Contains(transform.position)))
                {
                    Instantiate(particle, transform);
                }
            }
        }
    }
}
