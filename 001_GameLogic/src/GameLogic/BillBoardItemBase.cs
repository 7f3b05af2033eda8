/*
 * Base for head-top board items that shows floating damage numbers. ShowHarmText copies the
 * template to a random point in the float area and records its spawn time. Update then ages each
 * number, scaling it up and back down, fading it out, and finally destroying it. Subclasses must
 * set floatTextArea, floatTextTemplate and floatTextMap in their Start. The static FloatTextNum
 * counts live numbers across all boards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Mango;
using Mango.GameData;

namespace GameLogic
{
  public class BillboardItemBase : MonoBehaviour
  {
    public static int FloatTextNum = 0;

    protected BillBoardData _data;

    protected RectTransform floatTextArea;
    protected int floatTextAreaWidth = 80;
    protected int floatTextAreaHeight = 100;
    protected GameObject floatTextTemplate;
    protected Dictionary<Text, float> floatTextMap;

    private Color floatTextColor;
    private float floatTextMaxScale;
    private float sizeLargenTime;
    private float sizeSmallTime;
    private float alphaChangeTimeStamp;
    private float floatTextExistTime;

    /// <summary>
    /// Must run before Start. The four timestamps are milliseconds from spawn, converted to
    /// seconds: grow end, shrink end, fade start and lifetime.
    /// </summary>
    public void InitData(BillBoardData data)
    {
      _data = data;
      floatTextAreaWidth = _data.owner.GetAvatarModelData().floatTextAreaSize[0];
      floatTextAreaHeight = _data.owner.GetAvatarModelData().floatTextAreaSize[1];
      floatTextMaxScale = float.Parse(GlobalParamsData.GetString("float_text_max_scale"));
      var timeStampList = GlobalParamsData.GetList("float_text_timestamp");
      sizeLargenTime = timeStampList[0] / 1000f;
      sizeSmallTime = timeStampList[1] / 1000f;
      alphaChangeTimeStamp = timeStampList[2] / 1000f;
      floatTextExistTime = timeStampList[3] / 1000f;
    }

    public virtual void Release()
    {
      // Only lowers the shared counter by one per number still alive; it does not destroy the text
      // objects.
      if (floatTextMap.IsNullOrEmpty())
      {
        return;
      }
      else
      {
        foreach (var text in floatTextMap)
        {
          FloatTextNum--;
        }
      }
    }

    public virtual void ShowHarmText(int value)
    {
      GameObject go = GameObject.Instantiate(floatTextTemplate) as GameObject;
      go.transform.SetParent(floatTextTemplate.transform.parent);
      Text floatTextItem = go.GetComponent<Text>();
      floatTextItem.text = value.ToString();
      floatTextItem.rectTransform.anchoredPosition = new Vector2(UnityEngine.Random.Range(0, floatTextAreaWidth), UnityEngine.Random.Range(0, floatTextAreaHeight));
      // Colour is stored so fading changes only alpha; the colour of the latest spawned number is
      // used for all of them.
      floatTextColor = floatTextItem.color;
      go.SetActive(true);
      floatTextMap.Add(floatTextItem, Time.time);

      FloatTextNum++;
    }

    private void updateHarmText()
    {
      if (floatTextMap.IsNullOrEmpty())
        return;

      float time = Time.time;
      List<Text> deleteList = new List<Text>();
      foreach (var info in floatTextMap)
      {
        // With 100/200/500/1000 ms and max scale 1.5: at 50 ms the scale is 1.25 going up, at 150
        // ms it is 1.25 coming down, at 750 ms alpha is 0.5, and after 1000 ms the number is
        // removed.
        if (time - info.Value <= sizeLargenTime)
        {
          float scaleValue = Mathf.Lerp(1, floatTextMaxScale, (time - info.Value) / sizeLargenTime);
          info.Key.transform.localScale = scaleValue * Vector3.one;
        }
        else if (time - info.Value <= sizeSmallTime)
        {
          float scaleValue = Mathf.Lerp(floatTextMaxScale, 1, (time - info.Value - sizeLargenTime) / (sizeSmallTime - sizeLargenTime));
          info.Key.transform.localScale = scaleValue * Vector3.one;
        }

        if (time - info.Value > floatTextExistTime)
        {
          deleteList.Add(info.Key);
        }
        else if (time - info.Value >= alphaChangeTimeStamp)
        {
          float alpha = Mathf.Lerp(1, 0, (time - info.Value - alphaChangeTimeStamp) / (floatTextExistTime - alphaChangeTimeStamp));
          info.Key.color = new Color(floatTextColor.r, floatTextColor.g, floatTextColor.b, alpha);
        }
      }

      // Removal happens after the loop because the Dictionary cannot change while it is being
      // enumerated.
      if (!deleteList.IsNullOrEmpty())
      {
        foreach (var textItem in deleteList)
        {
          floatTextMap.Remove(textItem);
          Destroy(textItem.gameObject);

          FloatTextNum--;
        }
      }

    }

    private void Update()
    {
      updateHarmText();
    }
  }
}
