using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows views from their layouts under "Views/" as children of "UIRoot", which lives across
/// scenes. The last view shown is the top view; the back key goes to it alone.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    public RectTransform uiRootTransform;

    List<ViewBase> _views = new List<ViewBase>();

    protected override void Initialize()
    {
        GameObject uiRoot = new GameObject("UIRoot", typeof(RectTransform));
        DontDestroyOnLoad(uiRoot);
        uiRootTransform = uiRoot.GetComponent<RectTransform>();
        uiRootTransform.sizeDelta = new Vector2(1280, 720);
        // The UI camera looks at the middle of the screen, so a screen pixel is a world unit.
        uiRootTransform.position = new Vector3(640, 360, 0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ViewBase top = GetTopView();
            if (top != null)
                top.BackKeyAction();
        }
    }

    public void Show<T>(Dictionary<string, object> options = null) where T : ViewBase
    {
        Show(typeof(T).Name, options);
    }

    /// <summary>
    /// A view hidden but kept (Hide with isDestroy false) is shown again as it is; otherwise a new
    /// one is made from its layout. Initialize runs once the view is on top.
    /// </summary>
    public void Show(string viewName, Dictionary<string, object> options = null)
    {
        Transform kept = uiRootTransform.Find(viewName);
        GameObject go;
        if (kept != null && !kept.gameObject.activeSelf)
        {
            go = kept.gameObject;
            go.SetActive(true);
            go.transform.SetAsLastSibling();
        }
        else
        {
            go = Instantiate(MonoSingleton<ResourceManager>.Instance.Load<GameObject>("Views/" + viewName, true), uiRootTransform);
            go.name = viewName;
        }

        ViewBase view = go.GetComponent<ViewBase>();
        view._viewName = viewName;
        _views.Add(view);
        view.Initialize(options ?? new Dictionary<string, object>());
    }

    /// <summary>
    /// Takes the uppermost view of that name off the stack and destroys it, or with isDestroy false
    /// only deactivates it so that the next Show of that name brings it back.
    /// </summary>
    public void Hide(string viewName, bool isDestroy = true)
    {
        for (int i = Stack().Count - 1; i >= 0; i--)
        {
            if (_views[i]._viewName != viewName)
                continue;
            ViewBase view = _views[i];
            _views.RemoveAt(i);
            if (isDestroy)
                Destroy(view.gameObject);
            else
                view.gameObject.SetActive(false);
            return;
        }
    }

    public bool IsTopView(string viewName)
    {
        ViewBase top = GetTopView();
        return top != null && top._viewName == viewName;
    }

    public T GetView<T>() where T : ViewBase
    {
        for (int i = Stack().Count - 1; i >= 0; i--)
        {
            if (_views[i] is T)
                return (T)_views[i];
        }
        return null;
    }

    /// <summary>
    /// Removes every view, the kept ones too, at once so that a view shown next is the only one.
    /// </summary>
    public void Cleanse()
    {
        _views.Clear();
        while (uiRootTransform.childCount > 0)
            DestroyImmediate(uiRootTransform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Views destroyed by others (the game scene empties UIRoot) drop out of the stack here.
    /// </summary>
    List<ViewBase> Stack()
    {
        _views.RemoveAll(view => view == null);
        return _views;
    }

    ViewBase GetTopView()
    {
        return Stack().Count > 0 ? _views[_views.Count - 1] : null;
    }
}
