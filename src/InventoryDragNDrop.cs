/*
 * Lets an item icon be dragged between inventory slots. When a drag begins, the icon moves under a
 * shared drag container and stops blocking raycasts, so the slot under the pointer receives the
 * drop. When the drag ends, the icon snaps back to its last slot unless a slot took it.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using JetBrains.Annotations;
using UnityEngine.UI;


public class InventoryDragNDrop : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField] private Canvas canvas;

    private CanvasGroup canvasGroup;
    private RectTransform rectTransform;
    
    public string Special;

    public int onSlot;

    public bool draging;

    public GameObject duringDrag;

    public GameObject onslotGO;
    void Start()
    {
        duringDrag = transform.parent.GetComponent<InventorySlotDND>().duringDrag;
        // The canvas is expected three levels up, and its scale factor is used to convert pointer
        // movement.
        canvas = transform.parent.parent.parent.GetComponent<Canvas>();
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        GetComponent<Image>().sprite = Resources.Load<Sprite>("Items/Sprites/" + gameObject.name);
        if (gameObject.name == "sword")
        {
            Special = "sword";
        }
        if (gameObject.name == "bow")
        {
            Special = "bow";
        }
    }

    // Update is called once per frame
    void Update()
    {

            
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        transform.SetParent(duringDrag.transform);
        draging = true;
        canvasGroup.blocksRaycasts = false;
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        // Dividing by the scale factor keeps the icon under the pointer on a scaled canvas: with a
        // factor of 2, a 10-pixel pointer move shifts the anchored position by 5.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        draging = false;
        canvasGroup.blocksRaycasts = true;
        if (transform.parent == duringDrag.transform)
        {
            transform.parent = onslotGO.transform;
            transform.position = onslotGO.transform.position;
        }
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }
}
