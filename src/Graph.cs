/*
 * Draws an animated radar chart. After startDraw is called, each frame Update eases a growth
 * factor toward 1 and rebuilds one vertex per value in m_points around m_center, also moving the
 * matching m_dot object. OnRenderObject then fills the polygon as a triangle fan and outlines it
 * with immediate-mode GL. Start builds the material those GL calls depend on.
 */
using UnityEngine;

/// <summary>
/// グラフクラス
/// </summary>
public class Graph : MonoBehaviour
{

	public Vector3 m_center;
	public float m_r;
	public float[] m_points;
	public GameObject[] m_dot;
	public Color m_lineColor = Color.blue;
	public Color m_fillColor = Color.blue;
	private bool m_started;
	/// <summary>
	/// Growth factor, starting at 0, that scales every radius so the chart grows out from its
	/// center.
	/// </summary>
	private float animPer;
	private Material m_Material;
	private Vector3[] m_lineVtxArray;		//3dバージョン
	private Vector3 m_offset = Vector3.zero;

	/// <summary>
	/// 開始
	/// </summary>
	private void Start ()
	{
		CreateMaterial ();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update ()
	{
		if (m_started) {
			// Moves a tenth of the remaining distance to 1 each frame: 0, 0.1, 0.19, 0.271 and so
			// on, approaching 1 without reaching it.
			animPer += (1.0f - animPer) / 10.0f;
			CreateVtxArray ();
		}
	}

	/// <summary>
	/// レンダータイプの場合の処理
	/// </summary>
	private void OnRenderObject ()
	{
		// 描画開始した時にLine描画
		if (m_started) {
			DrawLine ();	
		}
	}

	public void startDraw ()
	{
		m_started = true;
	}

	/// <summary>
	/// Gl用のマテリアル作成
	/// </summary>
	private void CreateMaterial ()
	{
		// Builds the GL material from an inline shader that alpha-blends vertex colors with
		// culling and depth writes off, so both faces show.
		m_Material = new Material ("Shader \"Lines/Color\" {" +
			"SubShader {" +
			"    Pass {" +
			"        Blend SrcAlpha OneMinusSrcAlpha" +
			"       Cull Off" +
			"       ZWrite Off" +
			"       ZTest Less" +
			"       Fog { Mode Off }" +
			"       BindChannels {" +
			"           Bind \"Vertex\", vertex" +
			"           Bind \"Color\", color" +
			"       }" +
			"} } }");
		// 裏でカウントされてhierarchyに表示されないようにflag操作
		m_Material.hideFlags = HideFlags.HideAndDontSave;
		// アセットを削除しても残り続けないようにflag操作
		m_Material.shader.hideFlags = HideFlags.HideAndDontSave;
	}

	/// <summary>
	/// 座標配列作る
	/// </summary>
	private void CreateVtxArray ()
	{
		m_lineVtxArray = new Vector3[m_points.Length];
		for (int i = 0; i < m_points.Length; i++) {
			// Starts at the top (π/2) and steps clockwise. With 4 points, i=0 lands at the top and
			// i=1 at the right.
			float angle = -(Mathf.PI * 2f) / m_points.Length * i + Mathf.PI / 2f;

			// ３次元バージョン
			float x = Mathf.Cos (angle) * m_r * m_points [i] * animPer + m_center.x + m_offset.x;
			float y = Mathf.Sin (angle) * m_r * m_points [i] * animPer + m_center.y + m_offset.y;
			float z = 0.0f + m_center.z;
			m_lineVtxArray [i] = new Vector3 (x, y, z);

			// ドットの位置も変える
			GameObject dot = m_dot [i];
			// Dots use local coordinates with a fixed scale of 125 rather than m_r and m_center.
			// m_dot needs at least as many entries as m_points.
			float dotX = Mathf.Cos (angle) * m_points [i] * animPer * 125f;
			float dotY = Mathf.Sin (angle) * m_points [i] * animPer * 125f;
			float dotZ = 0f;
			Vector3 dotPos = new Vector3 (dotX, dotY, dotZ);
			dot.transform.localPosition = dotPos;
		}
	}

	/// <summary>
	/// 線を描く処理
	/// </summary>
	private void DrawLine ()
	{
		// Stays null until the first Update after startDraw, so nothing is drawn before then.
		if (m_lineVtxArray == null)
			return;
		// 描画の基準となる座標を導きだす
		Vector3 drawPos = Vector3.zero;
		Quaternion drawQua = Quaternion.identity;
		Matrix4x4 mat = Matrix4x4.TRS (drawPos, drawQua, Vector3.one);
		// GLを使って面を描く
		m_Material.SetPass (0);
		GL.PushMatrix ();
		GL.MultMatrix (mat);
		GL.Begin (GL.TRIANGLES);

		GL.Color (m_fillColor);
		GL.Vertex (m_center);
		
		// Together with the center vertex emitted before the loop, the stream splits into
		// triangles (center, v[i], v[i+1]). The last one wraps back to v[0].
		for (int i = 0; i < m_lineVtxArray.Length; i++) {
			GL.Vertex (m_lineVtxArray [i]);
			if (i == m_lineVtxArray.Length - 1)
				GL.Vertex (m_lineVtxArray [0]);
			else
				GL.Vertex (m_lineVtxArray [i + 1]);
			GL.Vertex (m_center);
		}
		GL.End ();
		GL.PopMatrix ();

		// GLを使って線を描く
		GL.PushMatrix ();
		
		GL.Begin (GL.LINES);
		GL.Color (m_lineColor);
		// Emits each edge as a separate vertex pair and closes the outline by pairing the last
		// vertex with the first.
		for (int i = 0; i < m_lineVtxArray.Length; i++) {
			GL.Vertex (m_lineVtxArray [i]);
			if (i == m_lineVtxArray.Length - 1)
				GL.Vertex (m_lineVtxArray [0]);
			else
				GL.Vertex (m_lineVtxArray [i + 1]);
		}
		GL.End ();
		GL.PopMatrix ();
	}
}
