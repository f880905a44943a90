/*
 * Component exposing instance methods that forward to the static login and logout.
 */
using UnityEngine;

public class GameServiceHelper : MonoBehaviour
{
    public void Login()
    {
        GameServicesController.Login(null);
    }

    public void Logout()
    {
        GameServicesController.Logout();
    }
}
