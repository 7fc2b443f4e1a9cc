// http://forum.unity3d.com/threads/make-new-canvas-gui-to-receive-raycasts-without-rendering.258268/
using UnityEngine;
using UnityEngine.UI;

/// 描画せずにレイキャストを受け取るGraphic
public class GraphicCast : Graphic 
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);

        // With the vertices cleared nothing is drawn, but the Graphic still receives raycasts.
        vh.Clear();
    }
}
