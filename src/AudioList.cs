using UnityEngine;

public enum AudioList {
	ArrowAdd,				// Добавление нового приказа
	ArrowDelete,			// Удаление приказа
	ArrowEnd,				// Конец списка приказов
	Fall,					// Падение на пол 
	EnemyAttack,			// Аттака
	SheepCryRND,			// Произвольный возглас
	SheepCry1,				// Возглас 1
	SheepCry2,				// Возглас 2
	SheepCry3,				// Возглас 3
	SheepCry4,				// Возглас 4
	SheepCry5,				// Возглас 5
	SheepFunRND,			// Произвольный малый возглас
	SheepFun1,				// Возглас 1
	SheepFun2,				// Возглас 2
	SheepFun3,				// Возглас 3
	EnemyFall,				// Падание монстра
	BossHowl,				// Вой бойца
	BossMove,				// Движение бойца
	BossDestroyLevel,		// Враг последнего уровня разрушен
	TeleportExit,			// Появление телепорта
	TeleportIn,				//Телепорт позвал игрока
	FloorFall,				//Падение пола
	FloorSwitch,			//Переключение пола
	MineOn,					//Мина приготовилась к взрыву
	MineExplorer, 			//Взрыв мины
	LaserFire,				//Стрельба лазера
	Energy,					//Подзарядка 
	ShowLevelBlock,
	CameraZoom,
	FinishShow,
	FenceOpen,
	Rating,
	FinishExp,
	ClickButton,
	EnemyFly,
	EnemyFlyDestroy,
	SwitchLight,
	TimeBeep
}
