// 튜토리얼 진행 단계 (tutorial_step_N 구역에 들어가면 바뀜)
public enum eTutorialState
{
	Step_Start = 0,
	Step_Pos_1,
	Step_Pos_2,
	Step_Pos_3,
	Step_Pos_4,
	Step_Pos_5,
	Step_Pos_6,
	Step_Pos_7,
	Step_Pos_8,
	Step_Pos_9,
	Step_Pos_10,
	Step_Pos_11,
	Step_Pos_12,
	Step_Pos_13,
	Step_Pos_14,
}
