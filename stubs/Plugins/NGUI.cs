// Stand-in for the NGUI plug-in: a label, a texture, a grid that lays its children out a cell
// apart, and AddChild. A tap reaches an NGUI object as OnPress(true), OnPress(false), OnClick.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;

    public override string Show() { return "text " + text; }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;

    public override string Show() { return mainTexture == null ? null : "texture " + mainTexture.name; }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public float cellHeight;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(i * cellWidth, -i * cellHeight);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.layer = parent.layer;
        return go;
    }
}
