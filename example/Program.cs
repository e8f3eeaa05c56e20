/*
 * Runs WorldGeneration outside Unity: builds a texture from the row arguments, sets it, a block
 * prefab and any name=value integers into non-public fields by reflection, invokes the non-public
 * Start, then prints each object in Object.scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

// Does the host's part, as the Inspector and Unity would.
class Program
{
    static void Main(string[] args)
    {
        WorldGeneration world = new GameObject(typeof(WorldGeneration)).GetComponent<WorldGeneration>();
        void Set(string field, object value) =>
            world.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(world, value);
        // Reversed so the last row argument becomes y = 0, the texture's bottom row; the width is
        // taken from that row.
        string[] rows = args.Where(arg => !arg.Contains('=')).Reverse().ToArray();
        Texture2D texture = new Texture2D(rows[0].Length, rows.Length);
        for (int y = 0; y < rows.Length; y++)
        {
            for (int x = 0; x < rows[y].Length; x++)
            {
                // '.' gives alpha 0 and any other character alpha 1; e.g. arguments "#." then "##"
                // leave one clear pixel, at (1, 1).
                texture.SetPixel(x, y, new Color { a = rows[y][x] == '.' ? 0 : 1 });
            }
        }
        Set("worldTexture", texture);
        Set("blockPrefab", new GameObject(typeof(SpriteRenderer), typeof(BoxCollider2D)).transform);
        foreach (string[] setting in args.Where(arg => arg.Contains('=')).Select(arg => arg.Split('=')))
        {
            Set(setting[0], int.Parse(setting[1]));
        }
        world.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(world, null);
        foreach (GameObject block in Object.scene)
        {
            Vector3 at = block.transform.position;
            Rect pixel = block.GetComponent<SpriteRenderer>().sprite.rect;
            Vector2 size = block.GetComponent<BoxCollider2D>().size;
            System.Console.WriteLine($"block at ({at.x}, {at.y}) from pixel ({pixel.x}, {pixel.y}), collider {size.x} x {size.y}");
        }
    }
}
