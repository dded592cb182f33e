/*
 * Sets an Image to white with a lower alpha on pointer exit and a higher one on enter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonState : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    public Image Img;

	/// <summary>
	/// Values are 0–255 and divided by 255 when applied, so 76 gives about 0.3.
	/// </summary>
	public int Alpha1 = 76;
	public int Alpha2 = 255;

    private Color _color = Color.white;

    public void OnPointerEnter(PointerEventData eventData)
    {
        _color.a = Alpha2 / 255f;
        Img.color = _color;

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _color.a = Alpha1 / 255f;
        Img.color = _color;
    }

}
