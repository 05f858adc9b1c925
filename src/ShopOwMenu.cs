/*
 * Holds an item image, coin and shield sprites and a placement id, and listens for offerwall
 * events only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class ShopOwMenu : MonoBehaviour
{
    #region UI properties

    [SerializeField] Image ImgItem;
    [SerializeField] Sprite SprCoins;
    [SerializeField] Sprite SprShields;

    #endregion

    #region privates
    
    string PlacementId;
   
    #endregion

    #region events

    void OnEnable()
    {
        EventManager.OnOfferwall += OnOfferwall;
    }

    /// <summary>
    /// Removing the handler on disable keeps a disabled or destroyed menu from receiving offerwall
    /// events.
    /// </summary>
    void OnDisable()
    {
        EventManager.OnOfferwall -= OnOfferwall;
    }

    #endregion

    #region public
    
	public void Set(string placementId)
    {
    }

    public void Open()
    {
    }

    #endregion

    #region privates

    void OnOfferwall(OfferwallEventArgs e)
    {
    }

    #endregion
}
