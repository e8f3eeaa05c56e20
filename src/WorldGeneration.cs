/*
 * Cuts a texture into square tiles of blockSize pixels and spawns one prefab block for each tile
 * that has any non-transparent pixel. Start works out pixel offsets that centre the grid on the
 * world origin, then GenerateWorld scans tiles row by row from the texture's bottom-left. Each
 * tile that is not empty gets a sprite cut from the texture and a collider sized to that sprite.
 */
using UnityEngine;

public class WorldGeneration : MonoBehaviour
{
    [SerializeField]
    Texture2D worldTexture;
    [SerializeField]
    Transform blockPrefab;
    [SerializeField]
    int blockSize;
    [SerializeField]
    int pixelsPerWorld = 25;
    
    int heightOffset;
    int widthOffset;
    Vector2 blockCentre = new Vector2(0.5f, 0.5f);

    void Start()
    {
        // Half the texture size minus half a tile, in pixels. For example, width 100 and blockSize
        // 10 give 45, so the tile at x=0 lands at -45/25 = -1.8 world units.
        heightOffset = (int)(worldTexture.height / 2f - blockSize / 2f);
        widthOffset = (int)(worldTexture.width / 2f - blockSize / 2f);
        GenerateWorld();
    }

    void GenerateWorld()
    {
        Vector2 blockPosition = new Vector2(0, 0);
        
        // The outer loop stops once a row starting at x=0 would pass the top edge. The inner loop
        // stops once the next tile would pass the right edge. Partial tiles at the edges are never
        // built, and blockSize must be positive for the scan to move forward.
        while (IsValidBoxPosition(blockPosition))
        {
            while (IsValidBoxPosition(blockPosition))
            {
                CreateWorldBlock(blockPosition);
                blockPosition.x += blockSize;
            }
            blockPosition.x = 0;
            blockPosition.y += blockSize;
        }
    }

    bool IsValidBoxPosition(Vector2 position)
    {
        return position.x + blockSize <= worldTexture.width && position.y + blockSize <= worldTexture.height;
    }

    void CreateWorldBlock(Vector2 position)
    {
        if(WorldTexturePositionIsEmpty(position)) { return; }

        Vector3 blockWorldPosition = new Vector3((position.x - widthOffset) / pixelsPerWorld, (position.y - heightOffset) / pixelsPerWorld, 0);
        GameObject block = Instantiate(blockPrefab, blockWorldPosition, Quaternion.identity).gameObject;

        Sprite blockSprite = SpriteFromPosition(position);
        AssignSpriteToBlock(block, blockSprite);
        
        // The sprite bounds are blockSize/pixelsPerWorld world units on each side, for example
        // 10/25 = 0.4.
        Vector2 colliderSize = block.GetComponent<SpriteRenderer>().sprite.bounds.size;
        block.GetComponent<BoxCollider2D>().size = colliderSize;

    }

    Sprite SpriteFromPosition(Vector2 position)
    {
        return Sprite.Create(worldTexture, new Rect(position.x, position.y, blockSize, blockSize), blockCentre, pixelsPerWorld);
    }

    private void AssignSpriteToBlock(GameObject block, Sprite sprite)
    {
        block.GetComponent<SpriteRenderer>().sprite = sprite;
    }

    bool WorldTexturePositionIsEmpty(Vector2 position)
    {
        // Unity only lets GetPixels read a texture that is marked readable.
        Color[] blockPixels = worldTexture.GetPixels((int)position.x, (int)position.y, blockSize, blockSize);
        bool isEmpty = true;
        for (int i = 0; i < blockPixels.Length; i++)
        {
            // A single pixel with nonzero alpha is enough to make the tile solid.
            if (blockPixels[i].a != 0)
            {
                isEmpty = false;
                break;
            }
        }
        return isEmpty;
    }
}
