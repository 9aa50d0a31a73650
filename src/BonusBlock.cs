/*
 * Animates a UI Image through seven sprites loaded from Resources. Every 0.3 seconds, Update picks
 * a frame from nowState: state 0 holds frame 0, state 1 loops frames 1 to 6, and other states keep
 * the current frame. The public methods switch state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusBlock : MonoBehaviour {

	private Animator animator;
	private Sprite[] sprites; // 스프라이트 배열
	private int maxSprite = 7; // 애니메이션 최대수

	private int cnReady;    // 최대 준비 표시

	private float stateTimer = 0;
	private float aniDelay = 0.3f;

	public int nowState;
	public int nowSprite;
	public bool arrowStart = false;

	void Start () {
		// 컴포넌트 추출
		this.animator = GetComponent<Animator>();
		this.maxSprite = 7; // 애니메이션 최대수 지정
		this.sprites = new Sprite [maxSprite]; // 스프라이트 배열 초기화
		
		LoadCardImage ();

	}


	void Update () {
		stateTimer += Time.deltaTime;

		if( stateTimer > aniDelay )
		{
			stateTimer = 0;
			
			switch( nowState )
			{
			case 0 :
				nowSprite = 0;
				break;
			case 1:
				nowSprite++;
				// Frame 6 sets arrowStart, and the next tick wraps back to 1; arrowStart stays
				// true until GotoReadyState clears it.
				if( nowSprite == 6 ) arrowStart = true;
				else if( nowSprite > 6 ) nowSprite = 1; // 다시 돌리기
				break;
			case 2:
				break;
			case 3:
				break;
			}
			
			transform.gameObject.GetComponent< Image >().sprite = sprites [nowSprite];
		}
	
	}

	public void LoadCardImage(){

		for( int i = 0; i < maxSprite; i++ ){
			sprites[ i ] = Resources.Load< Sprite >( "Image/2048/unit/unit" + i );
			
			if(i == 0)transform.gameObject.GetComponent< Image >().sprite = sprites[0];
		}
		nowSprite = 0;
		nowState = 0;
	}

	// 대기
	public void GotoReadyState(){
		nowState = 0;
		nowSprite = 0;
		arrowStart = false;
	}

	public void GotoAttackState(){
		nowState = 1;
		nowSprite = 1;
	}

	public void SetAttackStart(){
		// Starting at 5, the first tick shows frame 6 and raises arrowStart.
		nowSprite = 5;
		nowState = 1;
	}
}
