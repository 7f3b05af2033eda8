/*
 * Small HP board for entities other than players and monsters: a single fill image shows HP as a
 * fraction of max HP, and the board hides while the owner is dead. Start wires the float-text area
 * for the base class, and FixedUpdate refreshes the fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace GameLogic
{
  public class BillboardItemSmall : BillboardItemBase
  {
    public const string ITEM_PREFAB = "HpBoardUI_0.prefab";

    private GameObject bg;

    private Image fgImg;

    private float curHp;
    private float aimHp;
    private float timeCost;
    private float startTime;
    private float startHp;

    private void Start()
    {
      transform.localScale = Vector3.one * _data.scale;
      transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, _data.h);

      bg = transform.FindChild("BG").gameObject;
      fgImg = transform.FindChild("FG").GetComponent<Image>();
      floatTextArea = transform.FindChild("FloatTextContainer").GetComponent<RectTransform>();
      floatTextArea.sizeDelta = new Vector2(floatTextAreaWidth, floatTextAreaHeight);
      floatTextTemplate = transform.FindChild("FloatTextContainer/FloatText").gameObject;
      floatTextMap = new Dictionary<Text, float>();
    }

    private void FixedUpdate()
    {
      if( !_data.owner || !_data.owner.actor )
        return;

      updateHpLength();
    }

    private void updateHpLength()
    {
      // While curHp is 0 the fill snaps to the current HP; afterwards curHp runs the same capped
      // catch-up as the large board.
      if (curHp == 0f)
      {
        curHp = _data.owner.hp;
        aimHp = _data.owner.hp;
        fgImg.fillAmount = curHp/_data.owner.maxHp;
      }
      else
      {
        if (aimHp != _data.owner.hp)
        {
          aimHp = _data.owner.hp;
          float value = (curHp - aimHp) / _data.owner.maxHp;
          if(value > 0)
          {
            timeCost = -((0.6f * value) * (value - 4f)) + 0.15f;
            if (timeCost > 0.6f)
              timeCost = 0.6f;
          }
          else
          {
            timeCost = 0f;
          }

          startHp = curHp;
          startTime = Time.time;
        }

        if (curHp != aimHp)
        {
          if (timeCost != 0f)
            curHp = Mathf.Lerp(startHp, aimHp, (Time.time - startTime) / timeCost);
          else
            curHp = aimHp;
          // The fill is set from the target HP, so the bar jumps to the new value while curHp
          // catches up in the background.
          fgImg.fillAmount = aimHp/_data.owner.maxHp;
        }
      }

      // 死亡状态时隐藏头顶UI
      if( _data.owner.CurrentMotionState == "dead" )
        setBoardVisible( false );
      else
        setBoardVisible( true );
    }

    private void setBoardVisible( bool isVisible )
    {
      bg.gameObject.SetActive( isVisible );
      fgImg.gameObject.SetActive( isVisible );
    }
  }
}
