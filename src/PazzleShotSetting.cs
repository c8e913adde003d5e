using System;
using SubjectNerd.Utilities;
using UnityEngine;

//パズルルームで難題してくるボールを登録するScriptableObject
public class PazzleShotSetting : ScriptableObject
{

    /// <summary>
    /// パズルチャレンジの条件
    /// </summary>
    [Serializable]
    public class ChallengeSetting
    {
        //許されるショット数
        public int _shotLimit;
        //動かすオブジェクトの集合
        public GameObject _objectSet;
    }

    //_objectSetの子の名称には同じものはおけない
    [Reorderable()]
    [SerializeField]
    public ChallengeSetting[] _settings;
}
