/*
 * Singleton that keeps one BillboardPanel per entity id under "UIFrame/BottommostStage". It
 * creates a panel on first show, then routes board requests, damage numbers, charge bars and
 * visibility to it. HP boards go to the panel as prefab items, while chat boards go to LuaSystem
 * along with the panel's transform. Releasing a panel also tells LuaSystem to drop its chat board.
 */
using Mango;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace GameLogic
{
  public class BillBoardSystem : Singleton<BillBoardSystem>
  {
    private const float HPBOARD_HEIGHT  = 20f;
    private const float CHATBOARD_HEIGHT  = 108f;
    private const float CHARGEBOARD_HEIGHT  = 40f;
    private const string CHARGE_BAR = "ChargeBar";
    private Tweener chargeTweener;

    public static bool HpBoardEnable = true;
    public static bool ChatBoardEnable = true;

    public Transform billBoardStage;

    private Dictionary<uint, BillboardPanel> itemMap = new Dictionary<uint, BillboardPanel>();

    public void ShowBillboard( EntityBase eb )
    {
      // HpBoardEnable gates both the HP and chat boards on this path; ShowChatBoard called
      // directly is not gated.
      if( !HpBoardEnable || !eb )
        return;

      showBillBoardItem(GetHpBoardData( eb ));

      ShowChatBoard(eb);
    }

    public void ShowChatBoard( EntityBase eb )
    {
      showBillBoardItem(GetChatBoardData( eb ));
    }

    public void ReleaseBillboard(uint eid)
    {
      releaseBillboard( eid );
      LuaSystem.Instance.ReleaseChatboard( eid );
    }

    public void ReleaseAllBillboard()
    {
      releaseAllBillboard();
      LuaSystem.Instance.ReleaseAllChatBoard();
    }

    private BillBoardData GetHpBoardData( EntityBase eb )
    {
      BillBoardData data = new BillBoardData();
      data.owner = eb;
      data.prefix = "Hp";
      data.scale = 1f;
      data.h  = HPBOARD_HEIGHT;

      // Players and monsters get the large board and all other entities the small one, both 20
      // units up.
      if( eb is EntityPlayer ||
          eb is EntityMonster )
      {
        data.type = BillBoardType.HpBoard1;
        data.prefab = BillboardItem.ITEM_PREFAB;
      }
      else
      {
        data.type = BillBoardType.HpBoard0;
        data.prefab = BillboardItemSmall.ITEM_PREFAB;
      }

      return data;
    }

    private BillBoardData GetChatBoardData( EntityBase eb )
    {
      BillBoardData data = new BillBoardData();
      data.type = BillBoardType.ChatBoard;
      data.owner = eb;
      data.time = 0f;
      data.scale = 1f;
      // NPC chat boards sit at the panel origin; all others are placed 108 units up.
      if( eb is EntityNPC )
        data.h = 0f;
      else
        data.h  = CHATBOARD_HEIGHT;

      return data;
    }


    private void showBillBoardItem( BillBoardData data)
    {
      // Panels are keyed by eid; a later call for the same entity reuses the panel and only adds
      // the item.
      if( !itemMap.ContainsKey( data.owner.eid ) )
      {
        initBillboardStage();

        GameObject g = new GameObject(data.owner.nickName);
        g.AddComponent<RectTransform>();
        g.transform.SetParent(billBoardStage);
        BillboardPanel p = g.AddComponent<BillboardPanel>();
        p.SetOwner( data.owner );

        itemMap.Add( data.owner.eid, p );
      }

      if( data.type == BillBoardType.ChatBoard )
        Singleton<LuaSystem>.Instance.ShowChatBoard( data, itemMap[ data.owner.eid ].transform );
      else
        itemMap[ data.owner.eid ].AddBillBoardItem( data );
    }

    private void releaseBillboard(uint eid)
    {
      if( itemMap.ContainsKey( eid ) )
      {
        // Release runs before Destroy so the float-text counter is adjusted; Destroy takes effect
        // at the end of the frame.
        itemMap[eid].Release();

        if (itemMap[eid] != null && itemMap[eid].gameObject != null)
            UnityEngine.GameObject.Destroy(itemMap[eid].gameObject);

        itemMap.Remove( eid );
      }
    }

    private void releaseAllBillboard()
    {
      // Entries are removed only by the Clear after the loop, so the dictionary is not changed
      // during enumeration.
      foreach( var item in itemMap )
      {
        item.Value.Release();

        if (item.Value != null && item.Value.gameObject != null)
                UnityEngine.GameObject.Destroy(item.Value.gameObject);
      }

      itemMap.Clear();
    }

    private void initBillboardStage()
    {
      // The stage is looked up once on first need and then cached.
      if( billBoardStage )
        return;

      billBoardStage = GameObject.Find("UIFrame/BottommostStage").transform;
    }

    public void ShowHarmText(uint eid, int value)
    {
      if(itemMap.ContainsKey(eid))
      {
        itemMap[eid].ShowHarmText(value);
      }
    }

    /// <summary>
    /// Shows the avatar's charge bar above its HP board, filling from empty to full over fullTime seconds, or hides it.
    /// </summary>
    public void ShowChargeBoardUI(EntityAvatar avatar, bool isShow, float fullTime)
    {
      if (!avatar || !itemMap.ContainsKey(avatar.eid))
        return;

      Transform panel = itemMap[avatar.eid].transform;
      // The bar is created on a panel's first use, 40 units up, and reused afterwards.
      Transform bar = panel.FindChild(CHARGE_BAR);
      if (!bar)
      {
        GameObject g = new GameObject(CHARGE_BAR, typeof(RectTransform));
        g.AddComponent<Image>();
        bar = g.transform;
        bar.SetParent(panel, false);
        bar.localPosition = new Vector3(0, CHARGEBOARD_HEIGHT, 0);
      }

      // One tweener field serves all avatars, so showing or hiding any charge bar stops whichever
      // fill is running.
      if (chargeTweener != null)
        chargeTweener.Kill();
      bar.gameObject.SetActive(isShow);
      if (isShow)
      {
        Image img = bar.GetComponent<Image>();
        img.fillAmount = 0;
        // Fills linearly from 0 to 1 over fullTime seconds.
        chargeTweener = DOTween.To(() => img.fillAmount, x => img.fillAmount = x, 1f, fullTime).SetEase(Ease.Linear);
      }
    }

    public void ShowOrHideBillBoardPanel(uint eid, bool isShow)
    {
      if (itemMap.ContainsKey(eid))
      {
        itemMap[eid].gameObject.SetActive(isShow);
      }
    }
  }

  /// <summary>
  /// Settings record built per request; time is set only for chat boards, and prefab and prefix
  /// only for HP boards.
  /// </summary>
  public class BillBoardData
  {
    public BillBoardType type;
    public EntityBase owner;
    public string prefab;
    public string prefix;
    public float time;
    public float scale;
    public float h;
  }
}
