using UnityEngine;
using BookGame;

///////////////////////////////////
// 掌上校联面板
///////////////////////////////////
public class InterscholasticMatchPanel : MonoBehaviour
{

}
