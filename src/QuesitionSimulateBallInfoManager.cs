/*
 * Lazy singleton accessor: the first use finds this component in the scene and caches it in the
 * base class's _instance field.
 */
using UnityEngine;

public class QuesitionSimulateBallInfoManager : BaseBallInfoManager
{
    public static QuesitionSimulateBallInfoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (QuesitionSimulateBallInfoManager)FindObjectOfType(typeof(QuesitionSimulateBallInfoManager));
                if (_instance == null)
                {
                    Debug.LogError(typeof(QuesitionSimulateBallInfoManager) + "is nothing");
                }
            }

            // With no instance in the scene, an error is logged and null is returned.
            return (QuesitionSimulateBallInfoManager)_instance;
        }
    }
}
