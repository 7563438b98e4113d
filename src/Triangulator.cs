/*
 * Splits a simple polygon into triangles by ear clipping and returns vertex indices in groups of
 * three. Triangulate orders the vertices counter-clockwise by signed area, then asks Snip whether
 * each corner is an ear, records it and removes that vertex until three remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Triangulator
{
	private List<Vector2> m_points = new List<Vector2>();
	
	public Triangulator (Vector2[] points) {
		m_points = new List<Vector2>(points);
	}
	
	public int[] Triangulate()
	{
		List<int> indices = new List<int>();
		
		int n = m_points.Count;
		if (n < 3)
			return indices.ToArray();
		
		int[] V = new int[n];
		// Area is the shoelace sum, positive for counter-clockwise input.
		if (Area() > 0) {
			for (int v = 0; v < n; v++)
				V[v] = v;
		}
		else {
			for(int v = 0; v < n; v++)
				V[v] = (n - 1) - v;
		}
		
		int nv = n;
		int count = 2 * nv;
		int m = 0;
		for(int v = nv - 1; nv > 2; )
		{
			// After 2 * nv tries with no ear found, the triangles gathered so far are returned.
			if ((count--) <= 0)
				return indices.ToArray();
			
			int u = v;
			if (nv <= u)
				u = 0;
			v = u + 1;
			if (nv <= v)
				v = 0;
			int w = v + 1;
			if (nv <= w)
				w = 0;
			
			if (Snip (u, v, w, nv, V)) {
				int a, b, c;

				a = V[u];
				b = V[v];
				c = V[w];
				indices.Add (a);
				indices.Add (b);
				indices.Add (c);
				m++;
				int s, t;
				for (s = v, t = v + 1; t < nv; s++, t++) {
					V[s] = V[t];
				}
				
				nv--;
				count = 2 * nv;
			}
		}
		// Reversing the whole list also turns each triple a,b,c into c,b,a. For the square
		// (0,0),(1,0),(1,1),(0,1) clipping yields 3,0,1 then 1,2,3, returned as 3,2,1,1,0,3.
		indices.Reverse ();
		
		return indices.ToArray();
	}
	
	private float Area()
	{
		int n = m_points.Count;
		float A = 0;
		int a = n-1;
		for (int b=0; b < n; b++)
		{	
			Vector2 pA = m_points[a];
			Vector2 pB = m_points[b];
			A += pA.x * pB.y - pB.x * pA.y;
			a=b;
		}
		return A * 0.5f;
	}
	
	private bool Snip(int u, int v, int w, int n, int[] V)
	{
		int p;
		Vector2 A = m_points[V[u]];
		Vector2 B = m_points[V[v]];
		Vector2 C = m_points[V[w]];
		// Rejects reflex or collinear corners, then any corner whose triangle holds another
		// remaining vertex; points on an edge count as inside.
		if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x))))
			return false;
		for (p = 0; p < n; p++) {
			if ((p == u) || (p == v) || (p == w))
				continue;
			Vector2 P = m_points[V[p]];
			if (InsideTriangle (A, B, C, P))
				return false;
		}
		return true;
	}
	
	private	bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
	{
		float ax = C.x - B.x;
		float ay = C.y - B.y;
		
		float bx = A.x - C.x;
		float by = A.y - C.y;
		
		float cx = B.x - A.x;
		float cy = B.y - A.y;
		
		float apx = P.x - A.x;
		float apy = P.y - A.y;
		
		float bpx = P.x - B.x;
		float bpy = P.y - B.y;
		
		float cpx = P.x - C.x;
		float cpy = P.y - C.y;
		
		float aCROSSbp = ax * bpy - ay * bpx;
		float cCROSSap = cx * apy - cy * apx;
		float bCROSScp = bx * cpy - by * cpx;

		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}
}
