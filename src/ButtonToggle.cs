/*
 * Styles a two-sided toggle by swapping colors: SetOn highlights the right image and text and dims
 * the left, and SetOff does the reverse. It keeps no state, so callers track which side is
 * current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonToggle : MonoBehaviour {

    [SerializeField]
    Image _imgLeft,_imgRight;
    [SerializeField]
    Text _txtLeft, _txtRight;

    [SerializeField]
    Color _activeTextColor,_activeBgColor, _deactiveTextColor, _deactiveBgColor;

    public void SetOn()
    {
        _imgLeft.color = _deactiveBgColor;
        _txtLeft.color = _deactiveTextColor;

        _imgRight.color = _activeBgColor;
        _txtRight.color = _activeTextColor;
    }

    public void SetOff()
    {
        _imgRight.color = _deactiveBgColor;
        _txtRight.color = _deactiveTextColor;

        _imgLeft.color = _activeBgColor;
        _txtLeft.color = _activeTextColor;
    }
    /// <summary>
    /// Context-menu helper that fills the four references from children named Left, Right, TextLeft
    /// and TextRight; a missing child makes Find return null and the GetComponent call throw.
    /// </summary>
    [ContextMenu("Update References")]
    public void UpdateRefercences()
    {
        _imgLeft = transform.Find("Left").GetComponent<Image>();
        _imgRight = transform.Find("Right").GetComponent<Image>();

        _txtLeft = transform.Find("TextLeft").GetComponent<Text>();
        _txtRight = transform.Find("TextRight").GetComponent<Text>();
    }

}
