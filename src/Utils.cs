/*
 * Treats the device as online for any reachability but NotReachable.
 */
using UnityEngine;

public static class Utils {

    public static bool isOnline() {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
