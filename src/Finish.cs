/*
 * Plays the end-of-stage sequence. The flag follows the path points relative to its own position
 * for 2 seconds, four firework effects fire at 5.5, 6, 6.5 and 7 seconds, and the map scene loads
 * at 8 seconds.
 */
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween.Path;
using System.Collections.Generic;
using Rooster;

public class Finish : MonoBehaviour
{
    public string stage;
    public HOPath path;
    public Transform flag;
    public List<ParticleSystem> effectList;


    public void FinishStage()
    {
        // SetRelative treats the path points as offsets from the flag's current position, not as
        // world positions.
        flag.DOPath(path.Points, 2, PathType.Linear, PathMode.TopDown2D).SetRelative().SetEase(Ease.Linear);

        // Each sequence starts at the same moment and runs on its own, so the intervals are times
        // measured from this call, not gaps between effects.
        DOTween.Sequence().AppendInterval(5.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlaySound("firework");
            // effectList needs at least four entries, since indices 0 to 3 are used.
            effectList[0].gameObject.SetActive(true);
            effectList[0].Play();
        });

        DOTween.Sequence().AppendInterval(6).AppendCallback(() =>
        {
            SoundManager.Instance.PlaySound("firework");
            effectList[1].gameObject.SetActive(true);
            effectList[1].Play();
        });

        DOTween.Sequence().AppendInterval(6.5f).AppendCallback(() =>
        {
            SoundManager.Instance.PlaySound("firework");
            effectList[2].gameObject.SetActive(true);
            effectList[2].Play();
        });

        DOTween.Sequence().AppendInterval(7).AppendCallback(() =>
        {
            SoundManager.Instance.PlaySound("firework");
            effectList[3].gameObject.SetActive(true);
            effectList[3].Play();
        });

        DOTween.Sequence().AppendInterval(8).AppendCallback(() =>
        {
            Application.LoadLevel("MapScene");

        });


    }
}
