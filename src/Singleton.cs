using UnityEngine;

//Generic class to be inherited from any Monobehaviour class
public class Singleton<T> : MonoBehaviour where T:MonoBehaviour
{
    private static T m_instance;
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                //if isn't initialized 
                m_instance = FindObjectOfType<T>();
            }
            if (m_instance == null)
            {
                //if there in no insctance of class of type T in the scene show an error
                string errorMessage = string.Format("An instance of {0} is needed in the scene, but there is none.", typeof(T));
                Debug.LogError(errorMessage);
            }
            return m_instance; 
        }
    }
}
