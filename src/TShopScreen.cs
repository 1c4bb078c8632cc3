/*
 * Sells four DNA packs through StoreManager and credits them to the save data. Awake caches the
 * labels, icons and back button, and builds a hidden child message screen. initPayment greys the
 * HUD and shows the processing overlay until the store reports ready, then fills in the localized
 * prices. A tier tap subscribes to the purchase events and starts a purchase. Purchase success or
 * already-owned leads to ConsumeProduct, and consume success adds DNA, saves and shows a message.
 * Every end of that chain unsubscribes and clears the overlay, while hudEnabled and focused gate
 * input and the back action.
 */
using UnityEngine;

public class TShopScreen : MonoBehaviour
{
    /// <summary>
    /// DNA amounts credited per tier, also shown on the icon labels in Awake.
    /// </summary>
    public const int 		DNA_TIER_1					= 1000;
    public const int 		DNA_TIER_2					= 5500;
    public const int 		DNA_TIER_3					= 12000;
    public const int 		DNA_TIER_4					= 26000;
    
    /// <summary>
    /// These serve both as the StoreManager product ids and as the switch keys in
    /// onProductConsumedSuccess. A product string matching none of them credits nothing.
    /// </summary>
    public const string 	DNA_TIER_1_NAME				= "dnatier1";
    public const string 	DNA_TIER_2_NAME				= "dnatier2";
    public const string 	DNA_TIER_3_NAME				= "dnatier3";
    public const string 	DNA_TIER_4_NAME				= "dnatier4";
    
    protected tk2dTextMesh	icon1PriceText;
    protected tk2dTextMesh	icon2PriceText;
    protected tk2dTextMesh	icon3PriceText;
    protected tk2dTextMesh	icon4PriceText;
    protected tk2dTextMesh	icon1Text;
    protected tk2dTextMesh	icon2Text;
    protected tk2dTextMesh	icon3Text;
    protected tk2dTextMesh	icon4Text;
    protected tk2dTextMesh	infoText;
    
    protected tk2dButton	backButton;
    
    public string 			messageName					= string.Empty;
    
    protected Vector3		cameraPositionOnBack;
    protected GameObject	targetObject;
    protected string		methodName					= string.Empty;
    
    protected GameObject	processingOverlay;
    protected TMessageScreen	messageScreenScript;
    protected SaveDataManager	save;
    
    protected tk2dSprite 	icon1;
    protected tk2dSprite 	icon2;
    protected tk2dSprite 	icon3;
    protected tk2dSprite 	icon4;
    
    /// <summary>
    /// When true, tier taps skip StoreManager entirely and credit DNA at once through
    /// onProductConsumedSuccess, and initPayment just re-enables the HUD.
    /// </summary>
    protected bool			SANDBOX_MODE;
    /// <summary>
    /// Gates the tier handlers, the Escape key and the back action; enableHud is what sets it.
    /// </summary>
    public bool 			hudEnabled;
    /// <summary>
    /// Set by focusShopScreen and cleared by onBackHandler; back does nothing while it is false.
    /// </summary>
    public bool				focused;
    
    private void Awake()
    {
        save			= SaveDataManager.instance();
        
        processingOverlay	= TUtils.findChild(gameObject, "ProcessingOverlay");
        
        // The message screen becomes a child at this screen's local x and y origin, with its
        // prefab z raised by one. It gets this screen's x and y as its own return camera position
        // and stays hidden until a message is shown.
        GameObject tempObject			= Resources.Load("Prefabs/Interface/MessageScreenShopScreen") as GameObject;
        messageScreenScript				= (Instantiate(tempObject) as GameObject).GetComponent<TMessageScreen>();
        messageScreenScript.transform.parent	= transform;
        Vector3 tempVector				= messageScreenScript.transform.localPosition;
        tempVector.x					= 0f;
        tempVector.y					= 0f;
        tempVector.z++;
        messageScreenScript.transform.localPosition = tempVector;
        messageScreenScript.setCameraPositionOnBack(transform.position.x, transform.position.y, Camera.main.transform.position.z);
        messageScreenScript.gameObject.SetActiveRecursively(false);
        
        icon1PriceText			= TUtils.findChild(gameObject, "Icon1PriceText").GetComponent<tk2dTextMesh>();
        icon2PriceText			= TUtils.findChild(gameObject, "Icon2PriceText").GetComponent<tk2dTextMesh>();
        icon3PriceText			= TUtils.findChild(gameObject, "Icon3PriceText").GetComponent<tk2dTextMesh>();
        icon4PriceText			= TUtils.findChild(gameObject, "Icon4PriceText").GetComponent<tk2dTextMesh>();
        icon1Text				= TUtils.findChild(gameObject, "Icon1Text").GetComponent<tk2dTextMesh>();
        icon2Text				= TUtils.findChild(gameObject, "Icon2Text").GetComponent<tk2dTextMesh>();
        icon3Text				= TUtils.findChild(gameObject, "Icon3Text").GetComponent<tk2dTextMesh>();
        icon4Text				= TUtils.findChild(gameObject, "Icon4Text").GetComponent<tk2dTextMesh>();
        infoText				= TUtils.findChild(gameObject, "InfoText").GetComponent<tk2dTextMesh>();
        
        icon1					= TUtils.findChild(gameObject, "Icon1").GetComponent<tk2dSprite>();
        icon2					= TUtils.findChild(gameObject, "Icon2").GetComponent<tk2dSprite>();
        icon3					= TUtils.findChild(gameObject, "Icon3").GetComponent<tk2dSprite>();
        icon4					= TUtils.findChild(gameObject, "Icon4").GetComponent<tk2dSprite>();
        
        backButton				= TUtils.findChild(gameObject, "BackButton").GetComponent<tk2dButton>();
        
        // Labels show the DNA amounts; the price labels are filled later by readyToBuy once the
        // store can report prices.
        icon1Text.text			= "" + DNA_TIER_1;
        icon2Text.text			= "" + DNA_TIER_2;
        icon3Text.text			= "" + DNA_TIER_3;
        icon4Text.text			= "" + DNA_TIER_4;
        icon1Text.Commit();		icon2Text.Commit();		icon3Text.Commit();		icon4Text.Commit();
        infoText.renderer.enabled	= false;
        
        // The default return position is wherever the camera sits at Awake, until
        // setCameraPositionOnBack overrides it.
        cameraPositionOnBack	= Camera.main.transform.position;
        
        processingOverlay.SetActiveRecursively(false);
        hudEnabled				= true;
        focused					= false;
    }
    
    /// <summary>
    /// This is the name passed to the message screen by showMessageScreen, so dismissing a normal
    /// message hands input back to the shop.
    /// </summary>
    public void messageScreenHandler()
    {
        messageScreenScript.gameObject.SetActiveRecursively(false);
        enableHud(true);
    }
    
    /// <summary>
    /// After a store init failure the HUD flag comes back on but the icons stay grey. A tier tap
    /// then passes the hudEnabled check and stops at the IsInitialized check.
    /// </summary>
    public void messageScreenCannotInitializeHandler()
    {
        messageScreenScript.gameObject.SetActiveRecursively(false);
        enableHud(true);
        icon1.color			= Color.gray;
        icon2.color			= Color.gray;
        icon3.color			= Color.gray;
        icon4.color			= Color.gray;
    }
    
    /// <summary>
    /// Enabled means white icons and a back-button target scale of 1.1; disabled means grey icons
    /// and 1. Grey icons alone do not block input, only the hudEnabled flag does.
    /// </summary>
    public void enableHud(bool enabled)
    {
        if(enabled)
        {
            backButton.targetScale	= 1.1f;
            icon1.color				= Color.white;
            icon2.color				= Color.white;
            icon3.color				= Color.white;
            icon4.color				= Color.white;
        }
        else
        {
            backButton.targetScale	= 1f;
            icon1.color				= Color.gray;
            icon2.color				= Color.gray;
            icon3.color				= Color.gray;
            icon4.color				= Color.gray;
        }
        
        hudEnabled				= enabled;
    }
    
    /// <summary>
    /// The HUD stays disabled under the overlay until readyToBuy or notReadyToBuy runs, either
    /// straight away or from a store init event.
    /// </summary>
    public void initPayment()
    {
        if(!SANDBOX_MODE)
        {
            print("Shop payment init");
    
            enableHud(false);
            processingOverlay.SetActiveRecursively(true);
            
            if(StoreManager.instance.IsInitialized)
            {
                readyToBuy();
            }
            else
            {
                //register event callbacks
                StoreManager.instance.onStoreManagerInitSuccess += readyToBuy;
                // Both handlers are attached before ReInitializeStore, so a result raised during
                // that call is not missed. Each handler removes both, so only the first result
                // acts.
                StoreManager.instance.onStoreManagerInitFailed += notReadyToBuy;
                
                StoreManager.instance.ReInitializeStore();
            }
        }
        else
        {
            // Sandbox mode fetches no prices and leaves the HUD usable at once.
            enableHud(true);
            processingOverlay.SetActiveRecursively(false);
        }
    }
    
    private void OnDestroy()
    {
        // Removing a C# delegate that was never added does nothing, so this is harmless whether or
        // not a purchase was in progress.
        unSubscribeToStoreManagerEvents();
    }
    
    public void setCameraPositionOnBack(float x, float y, float z)
    {
        cameraPositionOnBack.x	= x;
        cameraPositionOnBack.y	= y;
        cameraPositionOnBack.z	= z;
    }
    
    /// <summary>
    /// Only x and y move to the screen, and the camera keeps its z. Back works only after this has
    /// been called.
    /// </summary>
    public void focusShopScreen()
    {
    	Vector3	vectorT				= Camera.main.transform.position;
        vectorT.x					= transform.position.x;
        vectorT.y					= transform.position.y;
        Camera.main.transform.position = vectorT;
        
        focused						= true;
    }
    
    /// <summary>
    /// The target receives methodName through SendMessage when the player leaves the shop.
    /// </summary>
    public void setCallBack(GameObject targetObject, string methodName)
    {
        this.targetObject		= targetObject;
        this.methodName			= methodName;
    }
    
    private void Update()
    {
        // Escape is ignored while the message screen has focus, so dismissing a message does not
        // also leave the shop.
        if (Input.GetKeyDown(KeyCode.Escape) && hudEnabled && !messageScreenScript.focused)
        {
            onBackHandler();
        }
    }
    
    private void onBackHandler()
    {
        if(hudEnabled && focused)
        {
            print("TSHOP screen back: " + methodName);
            // The camera is restored before the target is notified, so the target's handler sees
            // the camera already moved back.
            Camera.main.transform.position = cameraPositionOnBack;
            
            // With a null target or an empty name the camera still returns, but no message is
            // sent.
            if(targetObject != null && methodName != string.Empty)
            {
                targetObject.SendMessage(methodName);
            }
            focused				= false;
        }
    }
    
    private void onTier1Handler()
    {
        if(!hudEnabled)
        return;
        
        // Order matters here: first the store readiness check, then the event subscription, then
        // the purchase. The HUD is disabled only after the purchase has started, and the purchase
        // events restore it.
        if(!SANDBOX_MODE)
        {
            if(!StoreManager.instance.IsInitialized)
            {
                print("Error: Payment API not ready");
                return;
            }
            
            print("tier1");
    
            // The subscription is made before PurchaseProduct so a result raised synchronously is
            // caught. Because hudEnabled turns false, a second tap cannot subscribe twice while a
            // purchase is pending.
            subscribeToStoreManagerEvents();
            StoreManager.instance.PurchaseProduct(DNA_TIER_1_NAME, false);
            enableHud(false);
            processingOverlay.SetActiveRecursively(true);
        }
        else
        {
            onProductConsumedSuccess(DNA_TIER_1_NAME);
        }
    }
    
    /// <summary>
    /// Same flow as tier 1, using the tier 2 product id.
    /// </summary>
    private void onTier2Handler()
    {
        if(!hudEnabled)
        return;
        
        if(!SANDBOX_MODE)
        {
            if(!StoreManager.instance.IsInitialized)
            {
                print("Error: Payment API not ready");
                return;
            }
            
            print("tier2");
            
            subscribeToStoreManagerEvents();
            StoreManager.instance.PurchaseProduct(DNA_TIER_2_NAME, false);
            enableHud(false);
            processingOverlay.SetActiveRecursively(true);
        }
        else
        {
            onProductConsumedSuccess(DNA_TIER_2_NAME);
        }
    }
    
    /// <summary>
    /// Same flow as tier 1, using the tier 3 product id.
    /// </summary>
    private void onTier3Handler()
    {
        if(!hudEnabled)
        return;
        
        if(!SANDBOX_MODE)
        {
            if(!StoreManager.instance.IsInitialized)
            {
                print("Error: Payment API not ready");
                return;
            }
            
            print("tier3");
            
            subscribeToStoreManagerEvents();
            StoreManager.instance.PurchaseProduct(DNA_TIER_3_NAME, false);
            enableHud(false);
            processingOverlay.SetActiveRecursively(true);
        }
        else
        {
            onProductConsumedSuccess(DNA_TIER_3_NAME);
        }
    }
    
    /// <summary>
    /// Same flow as tier 1, using the tier 4 product id.
    /// </summary>
    private void onTier4Handler()
    {
        if(!hudEnabled)
        return;
        
        if(!SANDBOX_MODE)
        {
            if(!StoreManager.instance.IsInitialized)
            {
                print("Error: Payment API not ready");
                return;
            }
            
            print("tier4");
            
            subscribeToStoreManagerEvents();
            StoreManager.instance.PurchaseProduct(DNA_TIER_4_NAME, false);
            enableHud(false);
            processingOverlay.SetActiveRecursively(true);
        }
        else
        {
            onProductConsumedSuccess(DNA_TIER_4_NAME);
        }
    }
    
    public void readyToBuy()
    {
        //unregister event callbacks
        StoreManager.instance.onStoreManagerInitSuccess -= readyToBuy;
        StoreManager.instance.onStoreManagerInitFailed -= notReadyToBuy;
        
        // The empty-string concatenation turns the returned price into label text; Commit below
        // redraws the labels.
        icon1PriceText.text 		= "" + StoreManager.instance.GetLocalizedPrice(DNA_TIER_1_NAME);
        icon2PriceText.text 		= "" + StoreManager.instance.GetLocalizedPrice(DNA_TIER_2_NAME);
        icon3PriceText.text 		= "" + StoreManager.instance.GetLocalizedPrice(DNA_TIER_3_NAME);
        icon4PriceText.text 		= "" + StoreManager.instance.GetLocalizedPrice(DNA_TIER_4_NAME);
        icon1PriceText.Commit();	icon2PriceText.Commit();	icon3PriceText.Commit();	icon4PriceText.Commit();
        
        processingOverlay.SetActiveRecursively(false);
        infoText.renderer.enabled 	= false;
        enableHud(true);
    }
    
    /// <summary>
    /// The message shown here calls back messageScreenCannotInitializeHandler, which leaves the
    /// icons grey after dismissal.
    /// </summary>
    public void notReadyToBuy()
    {
        //unregister event callbacks
        StoreManager.instance.onStoreManagerInitSuccess -= readyToBuy;
        StoreManager.instance.onStoreManagerInitFailed -= notReadyToBuy;
        
        processingOverlay.SetActiveRecursively(false);
        
        messageScreenScript.gameObject.SetActiveRecursively(true);
        messageScreenScript.setCallBack(gameObject, "messageScreenCannotInitializeHandler");
        messageScreenScript.setMessage("Cannot initialize Payment System.");
        messageScreenScript.focusScreen();
    }
    
    private void subscribeToStoreManagerEvents()
    {
        StoreManager.instance.onProductPurchaseSuccess		+= onProductPurchaseSuccess;
        StoreManager.instance.onProductPurchaseFailed		+= onProductPurchaseFailed;
        StoreManager.instance.onProductPurchaseAlreadyOwned	+= onProductPurchaseAlreadyOwned;
        StoreManager.instance.onProductPurchaseCancelled	+= onProductPurchaseCancelled;
        StoreManager.instance.onProductConsumedSuccess		+= onProductConsumedSuccess;
        StoreManager.instance.onProductConsumedFailed		+= onProductConsumedFailed;
    }
    
    private void unSubscribeToStoreManagerEvents()
    {
        StoreManager.instance.onProductPurchaseSuccess		-= onProductPurchaseSuccess;
        StoreManager.instance.onProductPurchaseFailed		-= onProductPurchaseFailed;
        StoreManager.instance.onProductPurchaseAlreadyOwned	-= onProductPurchaseAlreadyOwned;
        StoreManager.instance.onProductPurchaseCancelled	-= onProductPurchaseCancelled;
        StoreManager.instance.onProductConsumedSuccess		-= onProductConsumedSuccess;
        StoreManager.instance.onProductConsumedFailed		-= onProductConsumedFailed;
    }
    
    /// <summary>
    /// The handlers stay subscribed so that the ConsumeProduct result reaches
    /// onProductConsumedSuccess or onProductConsumedFailed, which end the flow.
    /// </summary>
    public void onProductPurchaseSuccess(string product)
    {
        //tell the platform that the user successfully bought this product, they should now be granted with the item they just purchased
        StoreManager.instance.ConsumeProduct(product);
    }
    
    /// <summary>
    /// The HUD stays disabled until the player dismisses the message, whose messageScreenHandler
    /// callback turns it back on.
    /// </summary>
    public void onProductPurchaseFailed(string product)
    {
        unSubscribeToStoreManagerEvents();
        processingOverlay.SetActiveRecursively(false);
        showMessageScreen("Something went horribly wrong,\r\nplease try and purchase again\r\n(you will not be billed twice)");
    }
    
    public void onProductPurchaseAlreadyOwned(string product)
    {
        //user already owns it? just consume it again!
        StoreManager.instance.ConsumeProduct(product);
    }
    
    /// <summary>
    /// A cancel shows no message and returns control at once.
    /// </summary>
    public void onProductPurchaseCancelled(string product)
    {
        unSubscribeToStoreManagerEvents();
        processingOverlay.SetActiveRecursively(false);
        enableHud(true);
    }
    
    /// <summary>
    /// Example: for "dnatier2" this adds 5500 to save.dna, saves, records the analytics event and
    /// shows "You received 5500 DNA.". An unknown id credits nothing and shows an empty message. In
    /// sandbox mode this runs without any subscription, and the unsubscribe does nothing.
    /// </summary>
    public void onProductConsumedSuccess(string product)
    {
        unSubscribeToStoreManagerEvents();
        processingOverlay.SetActiveRecursively(false);
        string tempString			= string.Empty;
        
        switch(product)
        {
            case DNA_TIER_1_NAME:
                save.dna			+= DNA_TIER_1;
                save.saveData();
                if(!SANDBOX_MODE)
                TFlurryManager.recordEvent("DNA_TIER_1_NAME_ANDROID_" + DNA_TIER_1);
                tempString			= "You received " + DNA_TIER_1 + " DNA.";
                break;
            case DNA_TIER_2_NAME:
                save.dna			+= DNA_TIER_2;
                save.saveData();
                if(!SANDBOX_MODE)
                TFlurryManager.recordEvent("DNA_TIER_2_NAME_ANDROID_" + DNA_TIER_2);
                tempString			= "You received " + DNA_TIER_2 + " DNA.";
                break;
            case DNA_TIER_3_NAME:
                save.dna			+= DNA_TIER_3;
                save.saveData();
                if(!SANDBOX_MODE)
                TFlurryManager.recordEvent("DNA_TIER_3_NAME_ANDROID_" + DNA_TIER_3);
                tempString			= "You received " + DNA_TIER_3 + " DNA.";
                break;
            case DNA_TIER_4_NAME:
                save.dna			+= DNA_TIER_4;
                save.saveData();
                if(!SANDBOX_MODE)
                TFlurryManager.recordEvent("DNA_TIER_4_NAME_ANDROID_" + DNA_TIER_4);
                tempString			= "You received " + DNA_TIER_4 + " DNA.";
                break;
            default:
                break;
        }
        
        showMessageScreen(tempString);
    }
    
    public void onProductConsumedFailed(string product)
    {
        unSubscribeToStoreManagerEvents();
        processingOverlay.SetActiveRecursively(false);
        showMessageScreen("Something went horribly wrong,\r\nplease try and purchase again\r\n(you will not be billed twice)");
    }
    
    /// <summary>
    /// Returns false while no message screen exists, rather than throwing.
    /// </summary>
    public bool messageScreenFocused
    {
        get
        {
            return messageScreenScript != null && messageScreenScript.focused;
        }
    }
    
    /// <summary>
    /// The callback to messageScreenHandler makes dismissing this message re-enable the HUD.
    /// </summary>
    public void showMessageScreen(string text)
    {
        messageScreenScript.gameObject.SetActiveRecursively(true);
        messageScreenScript.setCallBack(gameObject, "messageScreenHandler");
        messageScreenScript.setMessage(text);
        messageScreenScript.focusScreen();
    }
}
