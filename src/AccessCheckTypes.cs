/*
 * Plain enums shared by the combat, movement, grid, item, AI and effect code. None sets explicit
 * values, so each member's integer follows its order from zero. FoWTileState is the one enum
 * stored as a byte.
 */
using UnityEngine;


//put general combat stuff here that we might not organize later in a combat manager, for the moment just
//avoiding any kind of circular crossreferencing when classes point at each other and create problems
public enum AccessCheckTypes
{
	Move,
    ForcedMove,
    AiAttack,
    AiSearch,
}


public enum AiActionTypes
{
	MoveAttack,
    MoveMove,
    Search,
}

public enum AttackHitTypes{
	Default,
	RightHand,
	LeftHand,
	TwoHand,
	Shield,
	Unarmed
}

public enum AttackReactions
{
	//we make a default that will always return no reactions
	None,
	ParticleProjectile,
	ParticleBomb,
	PrimaryReaction,
	PrimaryParticle,
	SecondaryReaction,
	SecondaryParticle,
    BoonReaction,
	BoonParticle

}

public enum BeaconType{
	Static,
	Dynamic
}

public enum Buttontypes{
	Attack,
	Booster,
	Phaseover,
	Extramove,
	AttackFirst,
	MoveFirst,
	AttackOver,
	MoveOver,
	TurnOver,
	MoveInstead,
	AttackInstead,
	BonusMove,
	None
}

public enum ClauseTypes
{
	Any,
	AddBane,
	RemoveBane,
	AddBoon,
	RemoveBoon,
	CheckBane,
	CheckBoon,
	AttackAnimation,
	AttackParticle,
	ForcedMovement
}

public enum Combatphase
{
	None,
	Any,
	Begin,
	Initiative,
	Newturn,
	ChooseMovement,
	Movementgo,
	ChooseAttack,
	Attackgo,
	MoveAfterAttack,
	Turnover
}

/// <summary>
/// Member order differs from ItemType: weapon is 8 here but 0 there. Casting between the two enums
/// by integer value would not line up.
/// </summary>
public enum EquipmentSlotType
{
    head,
    shoulders,
    chest,
    belt,
    legs,
    boots,
    ring,
    amulet,
    weapon,
    offhand,
    gloves,
    consumable
}

public enum FightingStyles{
	Default,
	WeaponAndShield,
	DualWeapons,
	TwoHandedSwing,
	Spear,
	Pyromancy,
	Cryromancy
}

/// <summary>
/// Its four states fit easily in the byte base type, which keeps a per-tile fog array small.
/// </summary>
public enum FoWTileState : byte
{
    Unknown,
    Hidden,
    Explored,
    Visible
}

public enum FoeTypes
{
	Melee,
	Ranged,
	Monster,
	HumanoidAttackerMelee
} 

public enum ForcedMoveTypes
{
	None,
	Push,
	Pull
}

/// <summary>
/// Unity serializes enum fields by integer, so inserting or reordering members changes what saved
/// scenes and prefabs load. For example, FMDestinationThreatened is 30, just after Nil at 29.
/// </summary>
public enum Gridtypes{
	Open,
	Threatened,
	Threatenedbutlast,
	FoeOccupied,
	AllyOccupied,
	Actor,
	ActorThreatened,
	Chasm,
	Wall,
	Fence,
	Zone,
	Barrier,
	Hazard,
	Cleared,
	Toohigh,
	Toolow,
	Door,
	Impassable,
	FMFoeOccupied,
	FMallyOccupied,
	FMDestinationOpen,
	FMDestinationcurrentlyallyoccupied,
	FMDestinationcurrentlyfoeoccupied,
	Dropone,
	Droptwo,
	DropThree,
	RiseOne,
	RiseTwo,
	RiseThree,
	Nil,
    FMDestinationThreatened
}

public enum ItemType
{
    weapon,
    shield,
    ring,
    amulet,
    helmet,
    chest,
    pants,
    belt,
    shoulders,
    gloves,
    boots,
    consumable
}

public enum Movetypes{
	Run,
	Skip,
	Jump,
	Stop
}

public enum PcActionTypes{
	Move,
	Attack,
	Bonusmove,
	None
}

public enum SFXTargetTypes{
	None,
	PrimaryTarget,
	SecondaryTarget,
	BoonBuddy,
	BaneVic,
	FMPush
}

public enum TargetTypes{
	Nil,
	AlliesOnly,
	FoesOnly,
	Primarytarget,
	AttackerinAOE,
	AttackerOutsideAOE,
	Onlyattacker
}

public enum VisibilityType{
	Circle,
	Diamond,
	Square
}

public enum WeaponTypes
{
	Default,
	Slash,
	Pierce,
	Bash,
	Flame,
	Necrotic,
	Frost
}
