/*
 * Slides a UI element between its authored position and a spot 350 units above it, using
 * half-second DOTween InOutQuad eases. Awake records the authored position before Start raises the
 * element, so the element rests at the raised spot until ComeIn is called.
 */
using UnityEngine;
using DG.Tweening;

public class LogoComeIn : MonoBehaviour
{

    Vector3 originalPos;
    Vector3 targetPos;

    void Awake()
    {
        originalPos = GetComponent<RectTransform>().localPosition;



    }
    // Use this for initialization
    void Start()
    {
        GetComponent<RectTransform>().localPosition += new Vector3(0, 350, 0);
        targetPos = GetComponent<RectTransform>().localPosition;
    }

    public void ComeIn()
    {
        GetComponent<RectTransform>().DOLocalMove(originalPos, 0.5f).SetEase(Ease.InOutQuad);
    }

    public void FlyOut()
    {
        GetComponent<RectTransform>().DOLocalMove(targetPos, 0.5f).SetEase(Ease.InOutQuad);
    }
}
