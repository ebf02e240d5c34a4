/*
 * Draws clickable promo images over the game's IMGUI layer, read from a locally stored XML list
 * and refreshed by a coroutine started at Start. Start sets the shared scale, parses the list,
 * loads textures and prepares scaled fallback and close images. OnGUI picks a screen origin from
 * GameData.gameState, then walks the list: adtype 0 entries become a left-to-right row of small
 * buttons, and adtype 1 entries become one centred full-screen image with a close button. The
 * full-screen image is limited by a per-entry interval and show count, tracked in fields shared
 * across frames.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


public class GameBtnManager: MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it holds whichever instance started last.
    /// </summary>
    public static GameBtnManager gameBtnManager;
	
	// *** Attributes
	public static AdsWL adsWL = new AdsWL();

	public Texture2D gameImg;
    

    private Texture2D gameImgTmp;

    public Texture2D gameClose;
    private Texture2D gameCloseTmp;

    /// <summary>
    /// Shared UI scale factors against an 800x480 reference layout.
    /// </summary>
    public static float xScale, yScale;
    	
    /// <summary>
    /// Draw cursor; OnGUI resets it each frame and ShowAdsBtn advances startx after every button.
    /// </summary>
    float startx = 20,starty = 10,space =10;

    bool bSwitchPage = true;

    /// <summary>
    /// Time of the last full-screen show or close; zero means none yet, which lets the first one
    /// appear at once.
    /// </summary>
    float preShowTime = 0;
    bool bShowFullAds = false;
    GameWL showFullAdsWL;

    void Start()
    {
        xScale = Screen.width/800f;
        yScale = Screen.height/480f;

        // Both axes use the width ratio so images keep their aspect. At 1600 pixels wide, xScale
        // and yScale are 2 and the 60x60 fallback becomes 120x120.
        yScale = xScale;
        gameBtnManager = this;
        
        
        FileManager localFileManager = new FileManager();
         
        // A missing or unparsable file is only logged; the refresh coroutine below still starts.
        try
        {
            var bytes = localFileManager.ReadFile(localFileManager.PathForFile("WL.wat"));

            string strXml = System.Text.Encoding.Default.GetString(bytes);
            adsWL.ParseAdsXml(strXml);

            AdsWL.gameWLManager.loadTextures();
                

        }
        catch(Exception e)
        {
            Debug.Log(e.ToString());
        }
        
        StartCoroutine(adsWL.getAds());

        // The resize is applied to a copy, not to the assigned gameImg.
        gameImgTmp = (Texture2D)Texture2D.Instantiate(gameImg);

        TextureScale.Bilinear(gameImgTmp,(int)(60*xScale),(int)(60*yScale));

        gameCloseTmp = (Texture2D)Texture2D.Instantiate(gameClose);

        TextureScale.Bilinear(gameCloseTmp, (int)(45 * xScale), (int)(46 * yScale));
    }

	
	// *** Methods
	
	void OnGUI()
	{
        // When the static flag is set, textures are reloaded once and the flag is cleared so the
        // reload does not repeat each frame.
        if (AdsWL.bUpdateImageToBtn)
        {
            AdsWL.gameWLManager.loadTextures();
            AdsWL.bUpdateImageToBtn = false;
        }

        switch (GameData.gameState)
        {
            case GameState.GAMEMENU:
                startx = AdsWL.gameWLManager.menuShowPos.x * xScale;
                starty = AdsWL.gameWLManager.menuShowPos.y * yScale;
                break;
            case GameState.GAMEPLAY:
            case GameState.GAMEOVER:
            case GameState.GAMEPAUSE:
               startx = AdsWL.gameWLManager.playShowPos.x * xScale;
               starty = AdsWL.gameWLManager.playShowPos.y * yScale;
               break;        
            default:
               startx = AdsWL.gameWLManager.storeShowPos.x * xScale;
               starty = AdsWL.gameWLManager.storeShowPos.y * yScale;
               break;       
        }
        
        // With xScale 2 the gap between row buttons is 10 pixels.
        space = 5 * xScale;

        for (int i = 0; i < AdsWL.gameWLManager.gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];

            if (gamewl.adtype == 0)
            {
                switch (GameData.gameState)
                {
                    case GameState.GAMEMENU:
                        if (gamewl.bMenuShow)
                        {
                            ShowAdsBtn(gamewl);

                        }
                        break;
                    case GameState.GAMEEXIT:
                        if (gamewl.bExitShow)
                        {
                            ShowAdsBtn(gamewl);

                        }
                        break;
                    case GameState.GAMEPLAY:
                    case GameState.GAMEPAUSE:
                    case GameState.GAMEOVER:
                        if (gamewl.bPlayShow)
                        {
                            ShowAdsBtn(gamewl);

                        }
                        break;
                    default:
                        if (gamewl.bStoreShow)
                        {
                            ShowAdsBtn(gamewl);

                        }
                        break;
                }
            }
            else if (gamewl.adtype == 1)
            {
                // Full-screen entries are skipped during play; bShowFullAds is left as it was, so
                // an open image returns once the state changes.
                if (GameData.gameState == GameState.GAMEPLAY)
                    continue;
                if (gamewl.texture != null)
                {
                    if (bSwitchPage)
                    {
                        // With showinterval 30 and a close at t=100, the next one may open only
                        // after t=130, and only while hasShowCount is below showcount.
                        if (preShowTime == 0 || (Time.time - preShowTime>gamewl.showinterval))
                        {
                            if (gamewl.hasShowCount < gamewl.showcount)
                            {
                                bShowFullAds = true;
                                // Clearing bSwitchPage keeps the ad up across frames until its
                                // close button is hit. bShowFullAds is shared by every adtype 1
                                // entry; only the one in showFullAdsWL is drawn.
                                bSwitchPage = false;
                                showFullAdsWL = gamewl;
                                preShowTime = Time.time;
                                gamewl.hasShowCount++;
                            }

                        }
                    }
                    // Drawing is outside the timing check so the chosen image stays on screen
                    // every frame until closed.
                    if(bShowFullAds && showFullAdsWL == gamewl)
                    ShowAdsFullads(gamewl);
                }
            }
        }

	}

    void ShowAdsFullads(GameWL gamewl)
    {
        Texture2D currentTexture = null;
        if (gamewl.texture == null)
            currentTexture = gameImgTmp;
        else
            currentTexture = gamewl.texture;

        // The close button covers the top-right corner of the centred image. It is tested before
        // the image button so a click there closes rather than opens the link.
        if (GUI.Button(new Rect((Screen.width - currentTexture.width) * 0.5f + currentTexture.width - gameCloseTmp.width, (Screen.height - currentTexture.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), string.Empty))
        {
            // Resetting the time here makes the interval count from the close, not from the
            // opening.
            preShowTime = Time.time;
            bShowFullAds = false;
            bSwitchPage = true;
        }
        else if (GUI.Button(new Rect((Screen.width - currentTexture.width) * 0.5f, (Screen.height - currentTexture.height) * 0.5f, currentTexture.width, currentTexture.height), string.Empty))
        {
            // Values starting with "http" open in a browser; anything else goes to OpenDownload.
            if (gamewl.package.StartsWith("http"))
            {
                Application.OpenURL(gamewl.package);
            }
            else
            {
                U3dCallAndroid.OpenDownload(gamewl.package);
            }
        }
        // Buttons have empty labels and are drawn first; the textures are drawn over them so only
        // the images show.
        GUI.DrawTexture(new Rect((Screen.width - currentTexture.width) * 0.5f, (Screen.height - currentTexture.height) * 0.5f, currentTexture.width, currentTexture.height), currentTexture);
        GUI.DrawTexture(new Rect((Screen.width - currentTexture.width) * 0.5f + currentTexture.width - gameCloseTmp.width, (Screen.height - currentTexture.height) * 0.5f, gameCloseTmp.width, gameCloseTmp.height), gameCloseTmp);
   
    }

   void ShowAdsBtn(GameWL gamewl)
    {
         Texture2D currentTexture = null;
         if (gamewl.texture ==null)
             currentTexture = gameImgTmp;
         else
             currentTexture = gamewl.texture;
       
        if(GUI.Button(new Rect(startx, starty, currentTexture.width, currentTexture.height), string.Empty))
        {
            if (gamewl.package.StartsWith("http"))
            {
                Application.OpenURL(gamewl.package);
            }
            else
            {
                U3dCallAndroid.OpenDownload(gamewl.package);
            }
        }
        GUI.DrawTexture(new Rect(startx, starty, currentTexture.width, currentTexture.height), currentTexture);
        
         // Moves the cursor right by the image width plus space. At startx 20, a 120-pixel image
         // and a space of 10 put the next button at 150.
         startx += currentTexture.width;

         startx += space;
    }

    public void DownloadImg(GameWL gamewl)
    {
        // Entries whose filename is not a bare name are skipped without a download.
        if (!IsPlainFileName(gamewl.filename))
            return;
        var fileManager = new FileManager();
        StartCoroutine(fileManager.DownloadFile(gamewl.img, fileManager.PathForFile(gamewl.filename)));
    }

    private static bool IsPlainFileName(string name)
    {
        // A name is accepted only if it is non-empty, not "." or "..", has no invalid characters
        // or separators, and is unchanged by GetFileName, so PathForFile gets a name and not a
        // path.
        return !string.IsNullOrEmpty(name)
            && name != "." && name != ".."
            && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
            && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0
            && name == Path.GetFileName(name);
    }

    public void DownloadImg()
    {
        // Starts one download coroutine per valid entry; they run at the same time and each uses
        // its own FileManager.
        for (int i = 0; i < AdsWL.gameWLManager.gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)AdsWL.gameWLManager.gameWLS[i];
            if (!IsPlainFileName(gamewl.filename))
                continue;
            var fileManager = new FileManager();
            StartCoroutine(fileManager.DownloadFile(gamewl.img, fileManager.PathForFile(gamewl.filename)));
        }
    }
	
}
