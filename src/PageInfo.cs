/*
 * Animates a page's level icons in one after another. Each starts transparent at half scale, then
 * fades in and grows to full size over 0.15 seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PageInfo : MonoBehaviour
{
    public GameObject[] level;
    public Image imgCompleted;

    public void Show()
    {
        StartCoroutine(EffectShow());
    }

    private IEnumerator EffectShow()
    {
        for (int i = 0; i < level.Length; i++)
        {
            level[i].GetComponent<Image>().ChangeColor(new Color(1, 1, 1, 0));
            level[i].transform.localScale = new Vector3(0.5f, 0.5f);
        }
        for (int i = 0; i < level.Length; i++)
        {
            level[i].GetComponent<Image>().DOFade(1, 0.15f);
            level[i].transform.DOScale(1, 0.15f);
            // Waiting the tween's length before starting the next icon staggers them, so 4 icons
            // take about 0.6 seconds.
            yield return new WaitForSeconds(0.15f);
        }
    }
}
