using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween helpers for Lua and the UI code: each DO* call puts the target at the start value and tweens it to the end
/// value; the settings calls return the tween so calls can be chained.
/// </summary>
public class TweenUtils
{
    /// <summary>
    /// Local position from one point to another.
    /// </summary>
    public static Tweener DOLocalMove(Transform trans, Vector3 from, Vector3 to, float duration)
    {
        trans.localPosition = from;
        return trans.DOLocalMove(to, duration);
    }

    /// <summary>
    /// Local x from one value to another.
    /// </summary>
    public static Tweener DOLocalMoveX(Transform trans, float from, float to, float duration)
    {
        Vector3 p = trans.localPosition;
        return DOLocalMove(trans, new Vector3(from, p.y, p.z), new Vector3(to, p.y, p.z), duration);
    }

    /// <summary>
    /// Local y from one value to another.
    /// </summary>
    public static Tweener DOLocalMoveY(Transform trans, float from, float to, float duration)
    {
        Vector3 p = trans.localPosition;
        return DOLocalMove(trans, new Vector3(p.x, from, p.z), new Vector3(p.x, to, p.z), duration);
    }

    /// <summary>
    /// Local z from one value to another.
    /// </summary>
    public static Tweener DOLocalMoveZ(Transform trans, float from, float to, float duration)
    {
        Vector3 p = trans.localPosition;
        return DOLocalMove(trans, new Vector3(p.x, p.y, from), new Vector3(p.x, p.y, to), duration);
    }

    /// <summary>
    /// World position from one point to another.
    /// </summary>
    public static Tweener DOMove(Transform trans, Vector3 from, Vector3 to, float duration)
    {
        trans.position = from;
        return trans.DOMove(to, duration);
    }

    /// <summary>
    /// Scale from one size to another.
    /// </summary>
    public static Tweener DOScale(Transform trans, Vector3 from, Vector3 to, float duration)
    {
        trans.localScale = from;
        return trans.DOScale(to, duration);
    }

    /// <summary>
    /// Local Euler angles from one value to another.
    /// </summary>
    public static Tweener DOLocalRotate(Transform trans, Vector3 from, Vector3 to, float duration)
    {
        trans.localEulerAngles = from;
        return trans.DOLocalRotate(to, duration);
    }

    /// <summary>
    /// The colour of the object's UI graphic, from its current colour to another.
    /// </summary>
    public static Tweener DOColor(GameObject go, Color to, float duration)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        return DOTween.To(() => graphic.color, c => graphic.color = c, to, duration);
    }

    /// <summary>
    /// Loops forever in the given way.
    /// </summary>
    public static Tweener SetLoops(Tweener t, LoopType loopType)
    {
        return t.SetLoops(-1, loopType);
    }

    /// <summary>
    /// Called when the tween completes.
    /// </summary>
    public static Tweener SetComplete(Tweener t, Action action)
    {
        return t.OnComplete(action);
    }

    /// <summary>
    /// Whether the tween is killed when it completes.
    /// </summary>
    public static Tweener SetAutoKill(Tweener t, bool autoKill)
    {
        return t.SetAutoKill(autoKill);
    }

    /// <summary>
    /// The easing curve.
    /// </summary>
    public static Tweener SetEase(Tweener t, Ease ease)
    {
        return t.SetEase(ease);
    }

    /// <summary>
    /// Halts the tween.
    /// </summary>
    public static void Pause(Tweener t)
    {
        t.Pause();
    }

    /// <summary>
    /// Starts the tween again from the beginning.
    /// </summary>
    public static void Restart(Tweener t)
    {
        t.Restart();
    }

    /// <summary>
    /// Plays forwards or backwards.
    /// </summary>
    public static void Play(Tweener t, bool forward)
    {
        if (forward)
        {
            t.PlayForward();
        }
        else
        {
            t.PlayBackwards();
        }
    }

    /// <summary>
    /// True while the tween advances.
    /// </summary>
    public static bool IsPlaying(Tweener t)
    {
        return t.IsPlaying();
    }

    /// <summary>
    /// Stops the tween for good.
    /// </summary>
    public static void Kill(Tweener t)
    {
        t.Kill();
    }
}
