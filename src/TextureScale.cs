/*
 * Reads every source pixel first, maps each target pixel to a source position that lines the
 * corners up, blends along x on two rows, then along y.
 */
using UnityEngine;

/// <summary>
/// Resizes a texture in place, each new pixel blended from the four nearest old ones.
/// </summary>
public class TextureScale {
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight) {
		Color[] src = tex.GetPixels();
		int w = tex.width, h = tex.height;
		Color[] dst = new Color[newWidth * newHeight];
		// Growing 4 wide to 7: xRatio = 3/6 = 0.5, so x=3 samples 1.5, half of column 1 and half
		// of column 2; a target 1 wide samples column 0 only.
		float xRatio = newWidth > 1 ? (w - 1f) / (newWidth - 1) : 0;
		float yRatio = newHeight > 1 ? (h - 1f) / (newHeight - 1) : 0;
		for (int y = 0; y < newHeight; y++) {
			float fy = y * yRatio;
			int y0 = (int)fy, y1 = System.Math.Min(y0 + 1, h - 1);
			for (int x = 0; x < newWidth; x++) {
				float fx = x * xRatio;
				int x0 = (int)fx, x1 = System.Math.Min(x0 + 1, w - 1);
				Color top = Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
				Color bottom = Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
				dst[y * newWidth + x] = Lerp(top, bottom, fy - y0);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}

	static Color Lerp(Color a, Color b, float t) {
		return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}
}
