using UnityEngine;

public class GameData : SingletonBind<GameData>
{
}
