/*
 * Locks or unlocks a UI button from a saved integer whose PlayerPrefs key is the GameObject's
 * name, swapping its Image sprite to match. Zero disables the button and loads the "red" sprite
 * from Resources; any other value enables it with "blue".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLock : MonoBehaviour
{
    public Sprite lockSprite;
    public Sprite normalSprite;
    public Sprite CompletedSprite;
    /// <summary>
    /// อันนี้จะแก้ปัญหาในกรณีที่ เกมมีปุ่มแบบ toggle ตายตัว 3 ปุ่มในทุก scene ][ ทำให้เราสามารถทำปุ่มพวกนี้เป็น prefab ได้
    /// </summary>
    public bool forToggle;

    /// <summary>
    /// Names both the Resources folder and the sprite, so "red" loads "red/red".
    /// </summary>
    private string lockstate = string.Empty;
    // Use this for initialization
    void Start()
    {
        ChangeState();
        // Repeats ChangeState's check, but only for 0 or 1; other values keep ChangeState's
        // result.
        if (!forToggle)
        {
            if (PlayerPrefs.GetInt(this.gameObject.name) == 0)
            {
                this.GetComponent<Button>().interactable = false;
                lockstate = "red";
            }
            else if (PlayerPrefs.GetInt(this.gameObject.name) == 1)
            {
                this.GetComponent<Button>().interactable = true;
                lockstate = "blue";
            }
            this.GetComponent<Image>().sprite = Resources.Load<Sprite>(lockstate + "/" + lockstate);
        }
    }
    public void ChangeState()
    {
        // A key never saved reads as 0, so its button starts locked.
        if (PlayerPrefs.GetInt(this.gameObject.name) == 0)
        {
            this.GetComponent<Button>().interactable = false;
            lockstate = "red";
        }
        else
        {
            this.GetComponent<Button>().interactable = true;
            lockstate = "blue";
        }
        this.GetComponent<Image>().sprite = Resources.Load<Sprite>(lockstate + "/" + lockstate);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
