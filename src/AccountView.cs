/*
 * Shows the end-of-match screen by hiding every result panel, then enabling and filling only the
 * one picked by the current mode.
 */
using UnityEngine;

public class AccountBase : MonoBehaviour
{
    public virtual void ShowResult(int player) { }
}

public class AccountView : UIBaseView
{
    public AccountBase[] accounts;

    public void ShowResult(int winner)
    {
        this.Show();

        SoundManager.Instance.PlayEffect(SoundType.Victory);
        for (int i = 0; i < accounts.Length; i++)
        {
            accounts[i].gameObject.SetActive(false);
        }
        // Config.mode cast to int must be a valid index into accounts.
        accounts[(int)Config.mode].gameObject.SetActive(true);
        accounts[(int)Config.mode].ShowResult(winner);
    }
}
