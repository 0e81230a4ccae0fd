/*
 * Builds and renders a cone mesh. createCone emits 24 slices, each a side triangle from the apex
 * at centerPosition to two rim points at height length, plus a base triangle with the rim points
 * reversed, then rotates every vertex 90 degrees about X. createRenderer adds a MeshFilter, uses
 * those vertices with index i for vertex i, and adds a MeshRenderer with prefabMaterial.
 */
using UnityEngine;
using System.Collections.Generic;

public class HitCone : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Material prefabMaterial;
    
    public void createRenderer(Vector3 centerPosition, float length, float angle)
    {   
        
        // 視野描画用オブジェクトにMeshFilter付与
        gameObject.AddComponent<MeshFilter>();
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        
        // メッシュ作成
        meshFilter.mesh = new Mesh();

        // floatで座標情報だけ保持したリストを、Vector3の座標群にしてからMeshFilterにセット
        Vector3[] transferVertices = createCone(centerPosition, length, angle).ToArray();
        meshFilter.mesh.vertices = transferVertices;

        // 先頭から三角形を作る形とする
        int[] indecies = new int[transferVertices.Length];
        // createCone returns 6 vertices per slice, 144 in all, already grouped in threes, so
        // identity indices form the triangles.
        for (int i=0; i < indecies.Length; i++)
        {
            indecies[i] = i;
        }
        meshFilter.mesh.triangles = indecies;
        
        // 視野描画用オブジェクトにMeshRenderer付与
        gameObject.AddComponent<MeshRenderer>();
        MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
        
        meshRenderer.sharedMaterial = prefabMaterial;
    }

	// リスト[centerPosition, 円周始点、円周接線] x 円を構成する角度分 の配列を返却
	public static List<Vector3> createCone(Vector3 centerPosition, float length, float centerAngle)
	{
		// 円を三角形の集合で描画
		List<Vector3> verticesList = new List<Vector3>();
		
		// fieldOfView分の、円の分割を行いたい
		float fieldOfView = (Mathf.PI / 180) * centerAngle;

		// 表示したい円の分割角度のステップ（固定で作る）
		// 固定数（16分割にしたければ、2π/16）
		int deltaAngle = 24;
		// 24 steps around the circle, so each slice spans 15 degrees.
		float delta = 2 * Mathf.PI / deltaAngle;
		
		// The half-angle tangent sets the rim: angle 90 and length 2 give radius tan(45°) × 2 = 2.
		float radius = Mathf.Tan(fieldOfView / 2) * length;
		Vector3 endPosition = centerPosition;
		endPosition.y += length;
		for (int i = 0; i < deltaAngle; ++i)
		{
			// 円周の始点と接線と中心点で、円の芯を求める三角形のList
			Vector3[] tmpVertices = new Vector3[3];
			
			tmpVertices[0] = Vector3.zero;				// 中心点
			tmpVertices[1] = 
				new Vector3(Mathf.Cos(delta * i) * radius,
					length,
					Mathf.Sin(delta * i) * radius);		// 円周始点
			tmpVertices[2] = new Vector3(
				Mathf.Cos(delta * (i + 1)) * radius,
				length,
				Mathf.Sin(delta * (i + 1)) * radius);	// 接線
			
			// 描画位置の補正を行う（各頂点にcenterPositionを一度だけ加える）
			tmpVertices[0] += centerPosition;
			tmpVertices[1] += centerPosition;
			tmpVertices[2] += centerPosition;
			
			// 計算を行った座標をリストに格納して、次のループで使えるようにする
			verticesList.AddRange(tmpVertices);
			
			// 底面の三角形を逆回りで追加する
			tmpVertices[0] = endPosition;
			// Swapping the two rim points flips the winding, so the base triangle faces away from
			// the side triangle.
			verticesList.Add(tmpVertices[0]);
			verticesList.Add(tmpVertices[2]); 
			verticesList.Add(tmpVertices[1]); 
		}

		// 座標をX軸回転90度して、表面から観測できるようにする
		Matrix4x4 xRot90Matrix = Matrix4x4.identity;		// 初期化
		// MultiplyVector applies only the rotation, so each vertex, centerPosition offset
		// included, turns about the origin.
		xRot90Matrix.SetTRS(new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(90,0,0)), new Vector3(1, 1, 1));
		
		for (int index = 0, indexMax = verticesList.Count; index < indexMax; ++index)
		{
			verticesList[index] = xRot90Matrix.MultiplyVector(verticesList[index]);
		}
		return verticesList;
    }
}
