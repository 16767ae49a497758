/*
 * Spawns a pooled "HudText" label at a transform to show a number, floats it 0.4 units up over
 * half a second, then despawns it.
 */
using UnityEngine;
using DG.Tweening;

public class HudText
{
    public static void Show(Transform trans, int coin)
    {
        Transform HudTextTrans = Rooster.PoolUtils.Spawn("HudText", trans.position, Quaternion.identity);

        HudTextTrans.GetComponent<tk2dTextMesh>().text = coin.ToString();

        HudTextTrans.DOMoveY(HudTextTrans.position.y + 0.4f, 0.5f).OnComplete(() => {
            Rooster.PoolUtils.Despawn(HudTextTrans);
        });
    }
}
