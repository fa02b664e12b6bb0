using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Extension
{
    public static void ChangeColor(this SpriteRenderer sprite, Color color)
    {
        sprite.color = color;
    }

    public static void ChangeColor(this Image img, Color color)
    {
        img.color = color;
    }

    /// <summary>
    /// A short press on unscaled time, so it plays while the game is stopped, then the action.
    /// </summary>
    public static void AnimateBtn(this Button btn, UnityAction action)
    {
        btn.transform.DOScale(0.9f, 0.1f).SetLoops(2, LoopType.Yoyo).SetUpdate(true).OnComplete(() =>
        {
            action();
        });
    }
}
