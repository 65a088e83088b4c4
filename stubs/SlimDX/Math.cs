// Stand-in for SlimDX (DirectX wrapper): vectors, Matrix and Color4; all of the math here really computes (D3DX row-major, row-vector conventions).
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace SlimDX
{
	/// <summary>Two floats; serializable because the project stores it in saved history.</summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// This stub's Vector2 has only the two fields, the constructor and negation; SlimDX's
		/// Vector2 also has arithmetic operators, equality members and static helpers, none of
		/// which exist here.
		/// </summary>
		public static Vector2 operator -(Vector2 value)
		{
			return new Vector2(-value.X, -value.Y);
		}
	}

	/// <summary>Three floats, exactly 12 bytes (vertex layouts depend on it).</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct Vector3 : IEquatable<Vector3>
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Vector3(Vector2 value, float z)
		{
			X = value.X;
			Y = value.Y;
			Z = z;
		}

		public static bool operator ==(Vector3 left, Vector3 right)
		{
			return left.X == right.X && left.Y == right.Y && left.Z == right.Z;
		}

		public static bool operator !=(Vector3 left, Vector3 right)
		{
			return !(left == right);
		}

		public bool Equals(Vector3 other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector3 && this == (Vector3)obj;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() + Y.GetHashCode() + Z.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "X:{0} Y:{1} Z:{2}", X, Y, Z);
		}

		/// <summary>
		/// Subtract, Cross, Dot and Normalize are internal in this stub, while SlimDX declares them
		/// as public static members of Vector3, so project code cannot call them through this stub.
		/// </summary>
		internal static Vector3 Subtract(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		internal static Vector3 Normalize(Vector3 a)
		{
			float length = (float)Math.Sqrt(Dot(a, a));
			if (length == 0)
				return a;
			return new Vector3(a.X / length, a.Y / length, a.Z / length);
		}
	}

	/// <summary>Four floats, exactly 16 bytes.</summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}

		public Vector4(Vector2 value, float z, float w)
		{
			X = value.X;
			Y = value.Y;
			Z = z;
			W = w;
		}
	}

	/// <summary>
	/// 4x4 matrix in D3DX convention: row-major, points are row vectors (v' = v * M), so the
	/// translation sits in M41..M43 and A * B applies A first.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		/// <summary>
		/// SlimDX exposes the identity as the public static property Matrix.Identity; this stub has
		/// no such property, only this private helper used by its own builders.
		/// </summary>
		static Matrix IdentityMatrix()
		{
			return new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };
		}

		public static Matrix Translation(Vector3 amount)
		{
			Matrix m = IdentityMatrix();
			m.M41 = amount.X;
			m.M42 = amount.Y;
			m.M43 = amount.Z;
			return m;
		}

		/// <summary>
		/// Scaling(s, s, 1), then rotation about the z axis around rotationCenter, then
		/// translation (D3DXMatrixAffineTransformation2D).
		/// </summary>
		public static Matrix AffineTransformation2D(float scaling, Vector2 rotationCenter, float rotation, Vector2 translation)
		{
			float cos = (float)Math.Cos(rotation);
			float sin = (float)Math.Sin(rotation);
			float cx = rotationCenter.X;
			float cy = rotationCenter.Y;

			Matrix m = IdentityMatrix();
			m.M11 = scaling * cos;
			m.M12 = scaling * sin;
			m.M21 = -scaling * sin;
			m.M22 = scaling * cos;
			// (-c) * R + c + t
			m.M41 = -cx * cos + cy * sin + cx + translation.X;
			m.M42 = -cx * sin - cy * cos + cy + translation.Y;
			return m;
		}

		/// <summary>Left-handed view matrix (D3DXMatrixLookAtLH).</summary>
		public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up)
		{
			Vector3 zaxis = Vector3.Normalize(Vector3.Subtract(target, eye));
			Vector3 xaxis = Vector3.Normalize(Vector3.Cross(up, zaxis));
			Vector3 yaxis = Vector3.Cross(zaxis, xaxis);

			Matrix m = new Matrix();
			m.M11 = xaxis.X; m.M12 = yaxis.X; m.M13 = zaxis.X;
			m.M21 = xaxis.Y; m.M22 = yaxis.Y; m.M23 = zaxis.Y;
			m.M31 = xaxis.Z; m.M32 = yaxis.Z; m.M33 = zaxis.Z;
			m.M41 = -Vector3.Dot(xaxis, eye);
			m.M42 = -Vector3.Dot(yaxis, eye);
			m.M43 = -Vector3.Dot(zaxis, eye);
			m.M44 = 1;
			return m;
		}

		/// <summary>Left-handed perspective projection from a vertical field of view (D3DXMatrixPerspectiveFovLH).</summary>
		public static Matrix PerspectiveFovLH(float fov, float aspect, float znear, float zfar)
		{
			float yScale = (float)(1.0 / Math.Tan(fov * 0.5));
			float xScale = yScale / aspect;

			Matrix m = new Matrix();
			m.M11 = xScale;
			m.M22 = yScale;
			m.M33 = zfar / (zfar - znear);
			m.M34 = 1;
			m.M43 = -znear * zfar / (zfar - znear);
			return m;
		}

		/// <summary>
		/// Multiplication is the only operator this stub gives Matrix; SlimDX's Matrix also has
		/// addition, Invert, Transpose and many more builders that are absent here.
		/// </summary>
		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix r;
			r.M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41;
			r.M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42;
			r.M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43;
			r.M14 = a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44;

			r.M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41;
			r.M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42;
			r.M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43;
			r.M24 = a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44;

			r.M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41;
			r.M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42;
			r.M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43;
			r.M34 = a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44;

			r.M41 = a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41;
			r.M42 = a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42;
			r.M43 = a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43;
			r.M44 = a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44;
			return r;
		}
	}

	/// <summary>A colour as four floats in 0..1.</summary>
	public struct Color4
	{
		public float Alpha;
		public float Red;
		public float Green;
		public float Blue;

		public Color4(System.Drawing.Color color)
		{
			Alpha = color.A / 255.0f;
			Red = color.R / 255.0f;
			Green = color.G / 255.0f;
			Blue = color.B / 255.0f;
		}

		public static implicit operator Color4(System.Drawing.Color color)
		{
			return new Color4(color);
		}
	}
}
