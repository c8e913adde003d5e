/*
 * Spawns falling effects under a parent object: once StartEffect is true, Update adds up frame
 * time, and every _createSpaceTime seconds it makes _effectNum copies of the prefab at a random x
 * above the display, each with a random uniform scale, then starts each copy's BaseEffectUpdator.
 */
using UnityEngine;

public class FallEffectCreator : MonoBehaviour {
	private bool _startEffect = false;
	public bool StartEffect { get{return _startEffect; } set{ _startEffect = value;} }

	[SerializeField]
	private GameObject _prefab;
	[SerializeField]
	private GameObject _parent;

	// エフェクトを生成する数
	[SerializeField]
	private int _effectNum = 1;
	// エフェクトを生成する間隔時間
	[SerializeField]
	private float _createSpaceTime = 5.0f;
    private float _spendTime = 0.0f;

    private void Awake() {
        // Starting the timer full makes the first batch appear on the first active frame instead
        // of after one full interval.
        _spendTime = _createSpaceTime;
    }

	[SerializeField]
	private bool _enableOn = true;

	private void Start(){
		if (_enableOn) {
			_startEffect=true;
		}
	}
	// エフェクトの大きさ
	[SerializeField]
	private float _scaleMax = 1f;
	[SerializeField]
	private float _scaleMin = 1f;

	// Update is called once per frame
	private void Update () {
		if(!_startEffect){return;}

		_spendTime += Time.deltaTime;		
        if(_spendTime < _createSpaceTime) { return; }

        _spendTime = 0;
		createEffect(_effectNum);
	}

	private void createEffect(int num){
		for(int i = 0; i < num; i++){
			GameObject obj = Instantiate(_prefab, _parent.transform);
			obj.transform.SetParent (_parent.transform, false);

			Vector2 screenSize = Display.Instance.getDisplaySize();
			float screenScale = Display.Instance.getDisplayScale();
            float posX = Random.Range(-screenSize.x / 2 * screenScale, screenSize.x / 2 * screenScale);
			// y is half the display height plus 100, both scaled, in the parent's local space; for
			// example a height of 1920 at scale 1 gives 1060, just past the top edge.
			Vector2 initPos = new Vector2 (posX, screenSize.y * screenScale / 2 + 100 * screenScale);
			obj.transform.localPosition = initPos;

			float randomScale = Random.Range (_scaleMin, _scaleMax);
			obj.transform.localScale = new Vector2 (randomScale, randomScale);

			BaseEffectUpdator baseEffect = obj.GetComponent<BaseEffectUpdator> ();
			baseEffect.StartAnimation = true;
		}

	}
}
