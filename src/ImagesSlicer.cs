using UnityEngine;

public static class ImagesSlicer
{
    /// <summary>
    /// Cuts the image into x columns and y rows. Slice [0, 0] is the top left one, as Playing lays
    /// the rows out from the top, while texture rows count from the bottom.
    /// </summary>
    public static Texture2D[,] GetSlices(Texture2D image, int x, int y)
    {
        int width = image.width / x;
        int height = image.height / y;

        Texture2D[,] slices = new Texture2D[x, y];
        for (int row = 0; row < y; row++)
        {
            for (int col = 0; col < x; col++)
            {
                Texture2D slice = new Texture2D(width, height);
                slice.SetPixels(image.GetPixels(col * width, image.height - (row + 1) * height, width, height));
                slice.Apply();
                slices[col, row] = slice;
            }
        }
        return slices;
    }
}
