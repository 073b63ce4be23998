using UnityEngine;

/// <summary>
/// 씨앗 객체들의 사용하기 편하게 컬라이더 핸드링 해주는 클래스
/// </summary>
public class RoomEntityCollier : MonoBehaviour {
	public RoomEntity roomEntity = null;
}
