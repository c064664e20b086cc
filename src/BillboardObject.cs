/*
 * Shows one randomly chosen cell of a 2 by 3 texture grid by shifting this object's material
 * offset.
 */
using UnityEngine;

public class BillboardObject : MonoBehaviour
{
    // インデックス
    private float index;
    // xのインデックスの上限
    private float maxIndexX = 2f;
    // yのインデックスの上限
    private float maxIndexY = 3f;

    /// <summary>
    /// 初回フレーム更新直前に呼ばれる
    /// </summary>
    private void Start() {
        // インデックスをランダムに指定
        var indexX = Random.Range(0, (int)maxIndexX);
        // The integer Random.Range excludes its maximum, so indexX is 0–1 and indexY is 0–2.
        var indexY = Random.Range(0, (int)maxIndexY);
        // テクスチャのオフセットを指定
        GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(indexX * (1 / maxIndexX), indexY * (1 / maxIndexY));
    }
}
