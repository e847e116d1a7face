/*
 * Eighteen button identifiers, numbered implicitly from zero to seventeen in declaration order, so
 * inserting or reordering values shifts their integers.
 */
using UnityEngine;

public enum ButtonsDefinition
{
	PlayButton,
	StoreButton,
	BankButton,
	CollectionButton,
	FacebookButton,
	GameCenterButton,
	MoreGamesButton,
	MusicButton,
	RebmobButton,
	SoundEffectButton,
	BackButton,
	GetMoreButton,
	PauseButton,
	ResumeButton,
	MenuButton,
	MapButton,
	FallbackButton,
	GlobalAttackBackButton
}
