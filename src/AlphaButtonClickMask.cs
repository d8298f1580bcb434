using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets UI raycasts pass through transparent parts of the button's sprite, so only visible pixels
/// take clicks.
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
    protected Image _image;
    
    public void Start()
    {
        _image = GetComponent<Image>();
        //check if the current texture was marked as readable
        Texture2D tex = _image.sprite.texture;
        bool notReadable = false;
        if (tex != null)
        {
            try
            {
                // Called only to probe readability; Unity throws if Read/Write is not enabled on
                // the import settings.
                tex.GetPixels32();
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
                notReadable = true;
            }
        }
        else
        {
            notReadable = true;
        }
        //if it's not readable, the alpha test won't work and we should warn the user
        if (notReadable)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }
    

    #region ICanvasRaycastFilter implementation
    
    /// <summary>
    /// Returns true only where the sprite pixel under the pointer has alpha above 0.1.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 local;
 
        //convert the screen position to local position
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform,
                                                                sp,
                                                                eventCamera,
                                                                out local);
        
        //Get the position of the pivot from the rect
        Vector2 pivot = _image.rectTransform.pivot;
 
        //calculate the "normalize" position of the point being clicked in the rect (0,0 is bottom left of the image and 1,1 being top right of the image)
        Vector2 normlocal = new Vector2(pivot.x + (local.x / _image.rectTransform.rect.width),
                                        pivot.y + (local.y / _image.rectTransform.rect.height));
 
        //Calculate the position on the sprite texture that need to be verified for the alpha
        Vector2 findpixel = new Vector2(
            _image.sprite.rect.x + normlocal.x * _image.sprite.rect.width,
            _image.sprite.rect.y + normlocal.y * _image.sprite.rect.height);
 
        //Cacluate the "normalize" position on the texture for the calculated point (this is the position in the texture that will be used to test the alpha)
        findpixel.x /= _image.sprite.texture.width;
        // Example: sprite rect x 64, width 128, normlocal.x 0.5 gives pixel 128; on a 256-wide
        // texture that is 0.5 in UV space.
        findpixel.y /= _image.sprite.texture.height;
 
        // Bilinear sampling smooths edges; GetPixelBilinear needs a readable texture or it throws.
        return (_image.sprite.texture.GetPixelBilinear(findpixel.x, findpixel.y).a > 0.1f); // 0.1 alpha tested
    }

    #endregion
}
