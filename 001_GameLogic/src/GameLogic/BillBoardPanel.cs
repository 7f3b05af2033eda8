/*
 * Screen-space container for one entity's board items. Each LateUpdate it projects the actor's
 * billboard slot through the main camera and moves there. Once the entity or its actor is gone, it
 * asks BillBoardSystem to release it. Items load asynchronously by prefab, at most one per board
 * type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Mango;

namespace GameLogic
{
  public class BillboardPanel : MonoBehaviour
  {
    private Camera mainCam;

    private uint ownerEid;
    private EntityBase owner;

    private RectTransform parentRT;
    private RectTransform selfRT;

    private Dictionary<BillBoardType, BillboardItemBase> itemMap = new Dictionary<BillBoardType, BillboardItemBase>();

    public void SetOwner( EntityBase _owner )
    {
      ownerEid = _owner.eid;
      owner = _owner;
      mainCam = SceneManagement.SceneBase.GetMainCamera();
    }

    private void Start()
    {
      transform.localScale = Vector3.one;

      // The grandparent rect defines the canvas units that screen points are scaled into.
      parentRT = transform.parent.parent.GetComponent<RectTransform>();
      selfRT = transform.GetComponent<RectTransform>();
    }

    private void LateUpdate()
    {
      if( !owner || !owner.actor )
      {
        LoggerHelper.Error("Entity is Destroy, But the BillboardPanel is Exist.", true);
        BillBoardSystem.Instance.ReleaseBillboard( ownerEid );
        return;
      }

      UpdatePosition();
    }

    private void UpdatePosition()
    {
      if( !mainCam )
        return;

      // Pixel-to-canvas ratios: a 1280-wide rect on a 1920-pixel screen gives 0.667, so screen x
      // 960 becomes 640.
      float h = parentRT.sizeDelta.x / Screen.width;
      float v = parentRT.sizeDelta.y / Screen.height;

      Vector3 aimPos = mainCam.WorldToScreenPoint( owner.actor.billboardSlot.position );
      aimPos.x *= h;
      aimPos.y *= v;
      aimPos.z = 0;

      // The anchored position is written only when the target has moved.
      if (selfRT.anchoredPosition.x != aimPos.x || selfRT.anchoredPosition.y != aimPos.y)
      {
        selfRT.anchoredPosition = aimPos;
      }
    }

    public void AddBillBoardItem( BillBoardData data )
    {
      // Early duplicate check; the callback checks again because a load may finish after another
      // of the same type was added, or after the owner left.
      if( itemMap.ContainsKey( data.type ) )
        return;

      SubAssetLoader.GetUIPrefab(data.prefab, (GameObject go)=>{
        if( !data.owner || data.owner.isLeavingWorld || itemMap.ContainsKey( data.type ) )
        {
          GameObject.Destroy( go );
          return;
        }

        go.name = data.prefix + "_" + data.owner.nickName;
        BillboardItemBase item;
        // The component is picked by board type. InitData runs right after AddComponent, before
        // the component's Start.
        if (data.type == BillBoardType.HpBoard0)
        { 
          item = go.AddComponent<BillboardItemSmall>();
        }
        else if (data.type == BillBoardType.HpBoard1)
        {
          item = go.AddComponent<BillboardItem>();
        }
        else
        {
          item = go.AddComponent<BillboardItemBase>();
        }

        item.InitData( data );
        go.transform.SetParent(transform);

        itemMap.Add( data.type, item );
      });
    }

    public void ShowHarmText(int value)
    {
      foreach (var item in itemMap)
      {
        // Only HP boards show damage numbers.
        if (item.Key == BillBoardType.HpBoard0 || item.Key == BillBoardType.HpBoard1)
        {
          item.Value.ShowHarmText(value);
        }
      }
    }

    public void Release()
    {
      foreach (var item in itemMap.Values)
      {
        item.Release();
      }
    }
  }
}
