/*
 * Checks Vector3 arithmetic against hand-computed values, where * between two vectors gives the
 * cross product.
 */
using Calleno.OpenCNC.Vector;
using Xunit;

namespace Calleno.OpenCNC.Tests
{
    public class VectorTests
    {
        [Fact]
        public void Vector3_OperationsComputeComponentwise()
        {
            Vector3 a = new Vector3(3, 4, 0);
            Vector3 b = new Vector3(1, 2, 3);
            // The 3-4-0 vector has length 5, and its dot with (1,2,3) is 3+8+0 = 11.
            Assert.Equal(5f, a.Length);
            Assert.Equal(11f, a.dot(b));
            Vector3 n = a.Normalize();
            // Normalizing divides by the length 5, giving (0.6, 0.8, 0), compared to five decimal
            // places.
            Assert.Equal(0.6f, n.X, 5);
            Assert.Equal(0.8f, n.Y, 5);
            Vector3 c = new Vector3(1, 0, 0) * new Vector3(0, 1, 0);
            Assert.Equal(new[] { 0f, 0f, 1f }, new[] { c.X, c.Y, c.Z });
            Vector3 s = a + b, d = a - b, m = 2f * b, q = a / 2f;
            Assert.Equal(new[] { 4f, 6f, 3f }, new[] { s.X, s.Y, s.Z });
            Assert.Equal(new[] { 2f, 2f, -3f }, new[] { d.X, d.Y, d.Z });
            Assert.Equal(new[] { 2f, 4f, 6f }, new[] { m.X, m.Y, m.Z });
            Assert.Equal(new[] { 1.5f, 2f, 0f }, new[] { q.X, q.Y, q.Z });
        }
    }
}
