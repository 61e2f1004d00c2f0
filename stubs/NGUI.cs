// Stand-in for NGUI: the widgets that the shop's scripts use, with no rendering. A tap reaches a
// UIButton through OnClick, and a drag reaches a carousel through CenterOn.
using UnityEngine;
using UnityEngine.Events;

public class UILabel : Behaviour
{
    public string text;
    public Color color = Color.white;
}

public class UISprite : Behaviour
{
    public Color color = Color.white;
}

public class UIButton : Behaviour
{
    /// <summary>
    /// The actions a tap runs, set as the inspector would.
    /// </summary>
    public UnityEvent onClick = new UnityEvent();

    public void OnClick()
    {
        if( enabled && gameObject.activeInHierarchy ) {
            onClick.Invoke();
        }
    }
}

public class UICenterOnChild : Behaviour
{
    public delegate void OnCenterCallback( GameObject centeredObject );

    public OnCenterCallback onCenter;

    public void CenterOn( Transform target )
    {
        if( onCenter != null ) {
            onCenter(target.gameObject);
        }
    }
}
