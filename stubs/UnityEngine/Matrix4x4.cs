// Stands in for the Unity engine: Matrix4x4 (affine point mapping) and Transform.worldToLocalMatrix.
namespace UnityEngine
{
    /// <summary>An affine map held as the images of the axes and of the origin.</summary>
    public struct Matrix4x4
    {
        private Vector3 m_X, m_Y, m_Z, m_Origin;

        internal Matrix4x4(Vector3 x, Vector3 y, Vector3 z, Vector3 origin) { m_X = x; m_Y = y; m_Z = z; m_Origin = origin; }

        public Vector3 MultiplyPoint(Vector3 p) { return m_Origin + m_X * p.x + m_Y * p.y + m_Z * p.z; }
    }

    public static class TransformMatrices
    {
        extension(Transform t)
        {
            public Matrix4x4 worldToLocalMatrix
            {
                get
                {
                    Vector3 o = t.InverseTransformPoint(Vector3.zero);
                    return new Matrix4x4(t.InverseTransformPoint(Vector3.right) - o, t.InverseTransformPoint(Vector3.up) - o, t.InverseTransformPoint(Vector3.forward) - o, o);
                }
            }
        }
    }
}
