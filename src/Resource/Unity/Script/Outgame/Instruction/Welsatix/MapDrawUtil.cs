/*
 * Editor gizmo that draws a 40×15 rectangle border, red diamond-grid lines, and a yellow rhombus
 * on cell (2,3) and on the cell under tf. The grid origin sits 30 units along +z from the top
 * middle, and the axes run along (2,0,-3) and (-2,0,-3). The mesh is built in Start, so
 * OnDrawGizmos draws nothing until Start has run.
 */
using UnityEngine;

public class MapDrawUtil : MonoBehaviour
{
    public Transform tf;

    private Mesh mesh;
    private static readonly Vector3 topLeft = new Vector3(0, 0, 0);
    private static readonly Vector3 top = new Vector3(20, 0, 0);
    private static readonly Vector3 topRight = new Vector3(40, 0, 0);
    private static readonly Vector3 center = new Vector3(20, 0, -7.5f);
    private static readonly Vector3 bottomLeft = new Vector3(0, 0, -15);
    private static readonly Vector3 bottomRight = new Vector3(40, 0, -15);

    /// <summary>
    /// With top at (20,0,0), the grid origin is (20,0,30).
    /// </summary>
    private static readonly Vector3 aStarPointZero = top + new Vector3(0, 0, 30);
    /// <summary>
    /// n = ceil((30 − (−7.5)) / 3) = ceil(12.5) = 13, which gives 14 lines along each axis.
    /// </summary>
    private static readonly float n = Mathf.Ceil((aStarPointZero.z - center.z) / 3);
    private static readonly Vector3 aStarDirectionX = new Vector3(2, 0, -3);
    private static readonly Vector3 aStarDirectionY = new Vector3(-2, 0, -3);

    private const int width = 40;
    private const int height = 15;
    private const int cellWidth = 2;
    private const int cellHeight = 3;
    private const float k = 1.5f;//比例系数 cellHeight / cellWidth

    void Start()
    {
        CreateMesh();
    }

    void CreateMesh()
    {
        mesh = new Mesh();
        mesh.name = "Star Mesh";
        // A diamond 4 wide and 6 deep, the same span as one grid cell made from the two axis
        // vectors.
        mesh.vertices = new[]
        { new Vector3(-2, 0, 0), new Vector3(0, 0, 3),
            new Vector3(2, 0, 0), new Vector3(0, 0, -3)};
        // Two triangles, 0-1-3 and 1-2-3, split the diamond along its x-axis diagonal.
        mesh.triangles = new[] {0, 1, 3, 1, 2,3};
        mesh.normals = new[]
        { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
    }


    void OnDrawGizmos()
    {
        if (mesh != null)
        {
            Gizmos.matrix = transform.localToWorldMatrix;
            DrawBorder();
            DrawCellBorder();
            DrawCell(new Point(2,3));
            if (tf != null)
            {
                DrawCell(Change3DToPoint(tf.position));
            }
        }
    }

    void DrawBorder()
    {
        Gizmos.color = Color.green;

        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomRight, bottomLeft);
        Gizmos.DrawLine(bottomLeft, topLeft);
    }

    void DrawCellBorder()
    {
        Gizmos.color = Color.red;

        for (int i = 0; i <= n; i++){
            var v0 = aStarPointZero + aStarDirectionX * i;
            var v1 = aStarPointZero + aStarDirectionY * i;
            // Each ray is n cells long along the other axis, so the lines form the grid.
            Gizmos.DrawRay(v0, aStarDirectionY * n);
            Gizmos.DrawRay(v1, aStarDirectionX * n);
        }
    }

    public void DrawCell(Point point)
    {
        Gizmos.color = Color.yellow;
        // A cell's corner is at ChangePointTo3D(point) and its centre is 3 further along −z. The
        // offset centres the diamond mesh on the cell.
        var v = ChangePointTo3D(point) + new Vector3(0, 0, -3);
        Gizmos.DrawMesh(mesh, v, Quaternion.identity, Vector3.one);
    }

    public Point Change3DToPoint(Vector3 position)
    {
        var v = position - aStarPointZero;
        // Solves v = x·X + y·Y with Cramer's rule. The determinant is (−2)(−3) − (2)(−3) = 12. For
        // v = (1,0,−6), x = 15/12 → 1 and y = 9/12 → 0. The int cast truncates toward zero, so
        // fractions between −1 and 1 both land on 0.
        int x = (int)((aStarDirectionY.x * v.z - aStarDirectionY.z * v.x) / (aStarDirectionY.x * aStarDirectionX.z - aStarDirectionX.x * aStarDirectionY.z));
        int y = (int)((aStarDirectionX.z * v.x - aStarDirectionX.x * v.z) / (aStarDirectionY.x * aStarDirectionX.z - aStarDirectionX.x * aStarDirectionY.z));
        return new Point(x, y);
    }

    public Vector3 ChangePointTo3D(Point point)
    {
        // Inverse of Change3DToPoint, giving the cell's corner, not its centre.
        var v = point.x * aStarDirectionX + point.y * aStarDirectionY;
        return aStarPointZero + v;
    }
}
