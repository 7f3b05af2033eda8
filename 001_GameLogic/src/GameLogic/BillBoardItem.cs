/*
 * Drives the large head-top board for players and monsters: each physics tick it resizes the HP
 * bars and redraws segment marks, then updates the level, ammo row, star rows, faction colours and
 * experience fill. Start finds every child widget by path and caches the original bar sprites, so
 * it needs _data and the float-text area size from InitData. Shown HP adds shield to HP for
 * fightable owners. The middle bar trails the real value with a short eased catch-up, so damage
 * reads as a shrinking chunk.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Mango;
using Mango.GameData;

namespace GameLogic
{
  public class BillboardItem : BillboardItemBase
  {
    public const string ITEM_PREFAB = "HpBoardUI_1.prefab";

    private const int MAX_BULLET_NUMBER = 20;

    /// <summary>
    /// HP covered by one segment mark; Start replaces the 200 with the "hpUnit" global parameter.
    /// </summary>
    private float HP_UNIT = 200; // 后台配置
    /// <summary>
    /// Full bar width in UI units; every bar width is a fraction of this.
    /// </summary>
    private float hpLength = 75f;
    /// <summary>
    /// Width of one segment, hpLength / (shown max HP / HP_UNIT): for a shown max of 1000 and
    /// HP_UNIT 200 it is 75 / 5 = 15.
    /// </summary>
    private float hpLengthUnit; // 显示hp的单位长度
    /// <summary>
    /// Value the middle bar currently shows, moving toward aimHp; 0 also marks the display as not
    /// yet set up.
    /// </summary>
    private float curHp;
    private float aimHp;

    private uint showLevel;

    /// <summary>
    /// Starts at the maximum, so the first ammo count that differs forces the icons to be set.
    /// </summary>
    private double showBulletNum = MAX_BULLET_NUMBER;
    private bool isShowBullets = false;
    private bool isSameFactionWithAvatar = false;

    private GameObject bulletListContainer;

    private GameObject hpLineTemplate;

    private GameObject textGo;

    private RectTransform bg;

    private Image fgImg;
    private Sprite fgImgSprite;
    private Image mg2Img;
    private Image mgImg;
    private Sprite mgImgSprite;

    private Text levelText;
    private Text nameText;

    private Image exp;

    private List<GameObject> hpLinePool;
    private List<GameObject> bulletItemList;

    private List<GameObject> starRow1List = new List<GameObject>();
    private List<GameObject> starRow2List = new List<GameObject>();
    private GameObject starList;

    /// <summary>
    /// timeCost, startTime and startHp describe the running catch-up animation and are captured
    /// each time the target HP changes.
    /// </summary>
    private float timeCost;
    private float startTime;
    private float startHp;

    private void Start()
    {
      transform.localScale = Vector3.one * _data.scale;
      transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, _data.h);

      hpLineTemplate = transform.FindChild("BG/LineList/Line").gameObject;

      textGo = transform.FindChild("Text").gameObject;

      bg = transform.FindChild("BG").GetComponent<RectTransform>();
      fgImg = transform.FindChild("BG/FG/FG").GetComponent<Image>();
      fgImgSprite = fgImg.sprite;
      mgImg = transform.FindChild("BG/MG/MG").GetComponent<Image>();
      mgImgSprite = mgImg.sprite;
      mg2Img = transform.FindChild("BG/MG2/MG2").GetComponent<Image>();
      levelText = transform.FindChild("Text/Level").GetComponent<Text>();
      nameText = transform.FindChild("Text/Name").GetComponent<Text>();
      exp = transform.FindChild("BG/Exp").GetComponent<Image>();

      bulletListContainer = transform.FindChild("BG/BulletList").gameObject;
      bulletItemList = new List<GameObject>();
      for (int i = 0; i < MAX_BULLET_NUMBER; i++)
      {
          // Expects twenty children named b0 to b19 under BulletList, one per ammo icon.
          bulletItemList.Add(transform.FindChild("BG/BulletList/b" + i).gameObject);
      }

      // Sets the bar sprites and name colour once here; FixedUpdate calls it again only when the
      // owner's faction match with the player flips.
      updateFaction();

      // gang
      starList = transform.FindChild("BG/StarList").gameObject;
      for (int i = 1; i <= 3; i++)
      {
          // Row1 holds three stars and Row2 four, so at most seven stars can show.
          starRow1List.Add(transform.FindChild("BG/StarList/Row1/Star" + i).gameObject);
      }
      for (int i = 1; i <= 4; i++)
      {
          starRow2List.Add(transform.FindChild("BG/StarList/Row2/Star" + i).gameObject);
      }
      
      
      floatTextArea = transform.FindChild("Text/FloatTextContainer").GetComponent<RectTransform>();
      // Width and height come from InitData, so InitData must run before Start.
      floatTextArea.sizeDelta = new Vector2(floatTextAreaWidth, floatTextAreaHeight);
      floatTextTemplate = transform.FindChild("Text/FloatTextContainer/FloatText").gameObject;
      floatTextMap = new Dictionary<Text, float>();

      // Damage numbers on the local player's own board use a reddish colour instead of the
      // template's.
      if (_data.owner.eid == GameWorld.Instance.thePlayer.eid)
      {
        floatTextTemplate.GetComponent<Text>().color = new Color(0.93f, 0.30f, 0.23f, 1);
      }

      HP_UNIT = GlobalParamsData.GetInt("hpUnit"); // 每条血的长度
    }

    private void FixedUpdate()
    {
      if( !_data.owner || !_data.owner.actor )
        return;

      // Recomputed every tick because max HP or shield can change; segment marks are rebuilt only
      // when the unit width actually differs.
      float tempHpLength = hpLength / (getShowMaxHPValue() / HP_UNIT);
      if (tempHpLength != hpLengthUnit)
      {
        hpLengthUnit = tempHpLength;
        updateBlockAndHpMaxLength();
      }

      updateHpLength();
      updateLevelText();
      updateBullets();
      UpdateStar();

      // 帮派阵营变化
      if (isSameFactionWithAvatar != (_data.owner.factionID == GameWorld.Instance.thePlayer.factionID))
        updateFaction();

      // 经验值
      UpdateExp();
    }

    private void updateBlockAndHpMaxLength()
    {
      // The foreground tracks real HP without shield, while both middle bars show HP plus shield,
      // each as a fraction of the shown max times hpLength.
      fgImg.rectTransform.sizeDelta = new Vector2(((float)_data.owner.hp)/ getShowMaxHPValue() * hpLength, 10f);
      mgImg.rectTransform.sizeDelta = new Vector2(getShowCurrentHPValue() / getShowMaxHPValue() * hpLength, 10f);
      mg2Img.rectTransform.sizeDelta = new Vector2(getShowCurrentHPValue() / getShowMaxHPValue() * hpLength, 10f);

      if (hpLinePool == null)
        hpLinePool = new List<GameObject>();

      // Hides every pooled mark first, then reactivates only as many as the new maximum needs.
      foreach (GameObject li in hpLinePool)
      {
        li.SetActive(false);
      }

      int initLiCount = 0;
      float j = HP_UNIT;
      float lineY = hpLineTemplate.transform.GetComponent<RectTransform>().anchoredPosition.y;
      // One mark per full HP_UNIT below the shown max: for max 1000 and unit 200, j runs 200, 400,
      // 600, 800, giving four marks at x = 15, 30, 45, 60; a max of exactly 200 gives none.
      while (j < getShowMaxHPValue())
      {
        GameObject linePrefab;
        if (hpLinePool.Count > initLiCount)
        {
          linePrefab = hpLinePool[initLiCount];
        }
        else
        {
          // Marks are cloned from the template only when the pool runs short; this method never
          // destroys them.
          linePrefab = GameObject.Instantiate(hpLineTemplate) as GameObject;
          linePrefab.transform.SetParent(hpLineTemplate.transform.parent);
          linePrefab.transform.localScale = Vector3.one;
          hpLinePool.Add(linePrefab);
        }
        linePrefab.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(hpLengthUnit * (initLiCount + 1), lineY);
        linePrefab.SetActive(true);
        j += HP_UNIT;
        initLiCount++;
      }
    }

    private void updateHpLength()
    {
      // While curHp is 0 (first tick, or after the shown value has reached zero), the bars snap
      // straight to the current value with no animation.
      if (curHp == 0f)
      {
        curHp = getShowCurrentHPValue();
        aimHp = getShowCurrentHPValue();
        fgImg.rectTransform.sizeDelta = new Vector2(((float)_data.owner.hp) / getShowMaxHPValue() * hpLength, 10f);
        mgImg.rectTransform.sizeDelta = new Vector2(getShowCurrentHPValue() / getShowMaxHPValue() * hpLength, 10f);
        mg2Img.rectTransform.sizeDelta = new Vector2(getShowCurrentHPValue() / getShowMaxHPValue() * hpLength, 10f);
      }
      else
      {
        if (aimHp != getShowCurrentHPValue())
        {
          aimHp = getShowCurrentHPValue();
          // Fraction of the shown max lost since the last target: positive when HP dropped, zero
          // or negative when it rose.
          float value = (curHp - aimHp) / getShowMaxHPValue();
          if(value > 0)
          {
            // Duration grows with the lost fraction, capped at 0.6 s: losing 10% gives -(0.06 *
            // -3.9) + 0.15 = 0.384 s; losing 50% gives 1.2, clamped to 0.6. A rise sets 0 so the
            // bar jumps.
            timeCost = -((0.6f * value) * (value - 4f)) + 0.15f;
            if (timeCost > 0.6f)
              timeCost = 0.6f;
          }
          else
          {
            timeCost = 0f;
          }

          // Starting from the value currently shown keeps the bar continuous when HP changes again
          // mid-animation.
          startHp = curHp;
          startTime = Time.time;
        }

        if (curHp != aimHp)
        {
          if (timeCost != 0f)
            curHp = Mathf.Lerp(startHp, aimHp, (Time.time - startTime) / timeCost);
          else
            curHp = aimHp;
          // The foreground follows real HP at once, mg shows the trailing curHp, and mg2 shows the
          // new target including shield.
          fgImg.rectTransform.sizeDelta = new Vector2(((float)_data.owner.hp) / getShowMaxHPValue() * hpLength, 10f);;
          mgImg.rectTransform.sizeDelta = new Vector2(curHp / getShowMaxHPValue() * hpLength, 10f);
          mg2Img.rectTransform.sizeDelta = new Vector2(aimHp / getShowMaxHPValue() * hpLength, 10f);
        }
      }

      // 死亡状态时隐藏头顶UI
      if( _data.owner.CurrentMotionState == "dead" )
        setBoardVisible( false );
      else
        setBoardVisible( true );
    }

    private void updateLevelText()
    {
      if (!levelText) return;

      
      // Writes the Text only when the level changes.
      if (showLevel != _data.owner.level)
      {
        showLevel = _data.owner.level;
        levelText.text = showLevel.ToString();
      }
    }

    private void setNameText()
    {
      if (!nameText) return;

      // On gang maps the name is cyan for the player's own faction and red for others; on other
      // maps it is plain.
      if(GameWorld.Instance.curMapType == SceneManagement.MapType.Gang)
      {
        if (GameWorld.Instance.thePlayer.factionID == _data.owner.factionID)
        {
          nameText.text = "<color=#00fff0>" + _data.owner.nickName + "</color>";
        }
        else
        {
          nameText.text = "<color=#ff2424>" + _data.owner.nickName + "</color>";
        }
      }
      else
      {
        nameText.text = _data.owner.nickName;
      }
    }

    private void updateBullets()
    {
      // The ammo row belongs only to the local player's board, whose owner is then cast to
      // EntityAvatar.
      if (_data.owner.eid != GameWorld.Instance.thePlayer.eid)
        return;

      EntityAvatar avatar = _data.owner as EntityAvatar;

      // The row is hidden while maxBullet is 0, which also keeps the division below from running
      // with a zero max.
      if (isShowBullets != (avatar.maxBullet != 0))
      {
        isShowBullets = (avatar.maxBullet != 0);
        bulletListContainer.SetActive(isShowBullets);
      }

      if (isShowBullets)
      {
        // Each icon stands for 5% of max ammo, rounded down: 30 of 60 bullets gives 30 / 3 = 10
        // icons lit, and a full clip lights all 20.
        double bulletNum = System.Math.Floor((float)avatar.curBullet / ((float)avatar.maxBullet * 0.05f));
        if (showBulletNum != bulletNum)
        {
          showBulletNum = bulletNum;
          for (int i = 0; i < MAX_BULLET_NUMBER; i++)
          {
            // Icon i is lit when bulletNum > i; only icons whose state differs are toggled.
            if (bulletItemList[i].activeSelf != (bulletNum > i))
            {
              bulletItemList[i].SetActive( bulletNum > i );
            }
            
          }
        }
      }
    }

    /// <summary>
    /// For EntityFightable owners shield is added to both the max and the current value, so shield
    /// lengthens the bar.
    /// </summary>
    private float getShowMaxHPValue()
    {
      if (_data.owner is EntityFightable)
        return _data.owner.maxHp + (_data.owner as EntityFightable).maxShield;
      return _data.owner.maxHp;
    }

    private float getShowCurrentHPValue()
    {
      if (_data.owner is EntityFightable)
        return _data.owner.hp + (_data.owner as EntityFightable).shield;
      return _data.owner.hp;
    }

    private void setBoardVisible( bool isVisible )
    {
      bg.gameObject.SetActive( isVisible );
      textGo.SetActive( isVisible );
    }

    private void UpdateStar()
    {
      // Stars appear only on gang maps.
      if (GameWorld.Instance.curMapType != SceneManagement.MapType.Gang)
      {
        starList.SetActive(false);
        return;
      }
      else
      {
        starList.SetActive(true);
      }

      int row1Num = 0;
      int row2Num = 0;

      // Star values 1 to 7 are split across the two rows, e.g. 5 gives two stars in row 1 and
      // three in row 2. A value of 0 hides the whole list, and any other value leaves both rows
      // empty.
      switch (_data.owner.star)
      {
        case 0:
          starList.SetActive(false);
          break;
        case 1:
          row2Num = 1;
          break;
        case 2:
          row2Num = 2;
          break;
        case 3:
          row1Num = 1;
          row2Num = 2;
          break;
        case 4:
          row1Num = 2;
          row2Num = 2;
          break;
        case 5:
          row1Num = 2;
          row2Num = 3;
          break;
        case 6:
          row1Num = 3;
          row2Num = 3;
          break;
        case 7:
          row1Num = 3;
          row2Num = 4;
          break;
        default:
          break;
      }

      for (int i = 0; i < 3; i++)
      {
          starRow1List[i].SetActive(i < row1Num);
      }

      for (int i = 0; i < 4; i++)
      {
          starRow2List[i].SetActive(i < row2Num);
      }


      // The owner's flag is cleared here, so the pop effect plays once per star change.
      if (_data.owner.needShowStarChangeEffect)
      {
        _data.owner.needShowStarChangeEffect = false;
        PlayStarChangeEffect();
      }
    }

    private void PlayStarChangeEffect ()
    {
      // Scales the stars to 4x over 0.2 s; the completion callback then scales them back to 1x
      // over 0.1 s, with z scale 0 in both steps.
      var tweener = TweenUtils.DOScale(starList.transform, new Vector3(1,1,0), new Vector3(4,4,0), 0.2f);
      tweener = TweenUtils.SetEase(tweener, Ease.InQuad);
      tweener = TweenUtils.SetAutoKill(tweener, true);

      TweenUtils.SetComplete(tweener, () =>
      {
        var tweener2 = TweenUtils.DOScale(starList.transform, new Vector3(4,4,0), new Vector3(1,1,0), 0.1f);
        tweener2 = TweenUtils.SetEase(tweener2, Ease.InQuad);
        TweenUtils.SetAutoKill(tweener2, true);
      });
    }

    // 阵营变化
    private void updateFaction()
    {
      // Enemies get the red foreground sprite from the FG_Red child and the sprite of the MG
      // image; allies get the sprites cached in Start. The name is recoloured either way.
      if (_data.owner.factionID != GameWorld.Instance.thePlayer.factionID)
      {
        isSameFactionWithAvatar = false;
        fgImg.sprite = transform.FindChild("BG/FG/FG_Red").GetComponent<Image>().sprite;
        mgImg.sprite = transform.FindChild("BG/MG").GetComponent<Image>().sprite;
      }
      else
      {
        isSameFactionWithAvatar = true;
        fgImg.sprite = fgImgSprite;
        mgImg.sprite = mgImgSprite;
      }
      setNameText();
    }

    private void UpdateExp()
    {
      float fill;
      // Reads the row for the owner's level and sets fill = (exp - curLevelExp) / nextLevelDelta:
      // exp 1500, curLevelExp 1000 and delta 2000 give 0.25.
      LuaGameDataItem data = LuaGameDataControler.Instance.GetDataItem("PlayerLevelData", _data.owner.level);
      if (data != null)
      {
        fill = ((int)_data.owner.exp - data.GetValue<int>("curLevelExp")) / (float)data.GetValue<int>("nextLevelDelta");
        // Clamped to 0..1; a missing level row gives an empty bar.
        if (fill > 1)  //满级
        {
          fill = 1;
        }
        else if (fill < 0)  //溢出
        {
          fill = 0;
        }
      }
      else //数据不对
      {
        fill = 0f;
      }
      exp.fillAmount = fill;
    }
  }
}
