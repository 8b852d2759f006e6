/*
 * Destroys its GameObject once the scaled game time summed over its Update calls passes 3 seconds.
 */
using UnityEngine;
using Raldevex;

public class GUI_Game_Result_Effect : MonoBehaviour
{
    float m_elapsedTime;
    
    void Update()
    {
        m_elapsedTime += Time.deltaTime;
        if(3.0f < m_elapsedTime)
        {
            Destroy(gameObject);
        }
    }
}
