/*
 * Shows a title screen under the Canvas: a full-screen background and a title image that starts
 * fully transparent. update runs a string-keyed state machine that fades the title in and then
 * idles. After fadeOut is called, the title fades out, then the background fades, and
 * GameController.titleClosed is notified.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuTitle
{

    GameObject holder;
    GameObject bg;
    GameObject menu;

    string state = string.Empty;

    public MenuTitle()
    {
        /// INIT HOLDER
        holder = new GameObject();
        holder.transform.SetParent(GameObject.Find("Canvas").transform);

        bg = UnityEngine.Object.Instantiate(Resources.Load("images/titleBg"), holder.transform) as GameObject;
        bg.transform.localScale = new Vector3(Screen.width / 10, Screen.height / 10, 0);
        bg.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        menu = UnityEngine.Object.Instantiate(Resources.Load("images/title"), holder.transform) as GameObject;
        menu.transform.localScale = new Vector3(GameController.scale, GameController.scale, 0);
        menu.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        Image menuImage = menu.GetComponent<Image>();
        Color col = menuImage.color;
        col.a = 0;
        menuImage.color = col;

        state = "fadeImageIn";

    }

    //---------- UPDATE

    public void update(float deltaTime)
    {

        if (state == "fadeImageIn")
        {
            Image menuImage = menu.GetComponent<Image>();
            Color col = menuImage.color;
            // At deltaTime 1 this takes 200 calls to reach full opacity, four times slower than
            // the fades out.
            col.a += .005f * deltaTime;
            menuImage.color = col;

            if (col.a >= 1)
                state = string.Empty;
        }

        else if (state == "fadeImageOut")
        {
            Image menuImage = menu.GetComponent<Image>();
            Color col = menuImage.color;
            // At deltaTime 1 the title, and then the background, each take 50 calls to vanish.
            col.a -= .02f * deltaTime;
            menuImage.color = col;

            if (col.a <= 0)
                state = "fadeOut";
        }

        else if (state == "fadeOut")
        {
            Image menuImage = bg.GetComponent<Image>();
            Color col = menuImage.color;
            col.a -= .02f * deltaTime;
            menuImage.color = col;

            if (col.a <= 0)
            {
                // Clearing the state stops further fading; the objects remain until clear is
                // called.
                state = string.Empty;
                GameController.titleClosed();
            }
        }

    }

    public void fadeOut() {
        state = "fadeImageOut";
    }

    public void clear() {
        UnityEngine.Object.Destroy(holder);
    }
}
