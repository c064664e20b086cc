using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every view that UIManager shows. _viewName is the key UIManager shows and hides it by.
/// </summary>
public class ViewBase : MonoBehaviour
{
    protected bool _lockButton = false;
    public string _viewName;

    public bool lockButton
    {
        get { return _lockButton; }
        set { _lockButton = value; }
    }

    protected virtual void SetChild()
    {
    }

    public virtual void Initialize(Dictionary<string, object> options)
    {
    }

    public virtual void BackKeyAction()
    {
    }
}
