/*
 * Maps the mod names and signatures that game servers report to suggested-mod entries, each with a
 * workshop id and optional website and manual download links. A static constructor builds a set of
 * built-in entries and derives two lookup dictionaries from it, keyed without regard to case.
 * Update can later refill that set with suggestions from outside and rebuild both dictionaries.
 * Resolve turns a server row's simplified signatures into matching entries, and ResolveMod matches
 * one mod by its normalized name. All of this state is static and shared by every instance, and
 * one reader-writer lock keeps rebuilds apart from lookups.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Utils;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Instances hold no state of their own. Resolve and ResolveMod are instance methods but read
    /// only the static dictionaries below, so every instance returns the same results and sees the
    /// same updates as soon as a rebuild finishes.
    /// </summary>
    internal class SuggestedModsRegistry
    {
        /// <summary>
        /// Working set of entries that both dictionaries are built from. Update clears and refills
        /// this set rather than assigning a new one, because the field is readonly and can only be
        /// assigned in the static constructor.
        /// </summary>
        private static readonly ModMatchMaskSet ModLookup;

        /// <summary>
        /// Built-in entries, created once by the static constructor; ModLookup starts out as this
        /// set.
        /// </summary>
        private static readonly ModMatchMaskSet DefaultModLookup;

        /// <summary>
        /// Index from mod name to entry, used by ResolveMod. Keys compare with invariant culture
        /// and ignore case, and each key maps to the first entry that listed it. It is created,
        /// filled and assigned only inside UpdatePivots.
        /// </summary>
        private static IDictionary<string, ModMatchMask> _lookupMap;
        /// <summary>
        /// Index from signature to entry, used by Resolve. It is built the same way from each
        /// entry's Signatures: keys ignore case, and on a duplicate the first entry wins.
        /// </summary>
        private static IDictionary<string, ModMatchMask> _signatureSuggestionMap;

        /// <summary>
        /// Guards ModLookup and both dictionaries. The static constructor and Update take the write
        /// lock, and the two lookups take the read lock. Recursion support lets a thread that
        /// already holds the read lock take it again. For example, a caller that calls ResolveMod
        /// inside a foreach over Resolve's results takes the read lock a second time on the same
        /// thread.
        /// </summary>
        private static readonly ReaderWriterLockSlim
            RegistryLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Runs once, before any static member is first used, so the dictionaries exist before
        /// Resolve or ResolveMod can read them.
        /// </summary>
        static SuggestedModsRegistry()
        {
            // Each braced group is one call to the set's Add. It passes a display name, an array
            // of alternative names, and a SuggestedModsRegistryItemData. That object is built
            // either with property setters or with a constructor that takes an id, one or two
            // links, or both. Some groups also pass a fourth argument (a string, a string array or
            // null) and a fifth string array. Order matters, because UpdatePivots keeps the first
            // entry that claims a name or signature. If two groups end up with the same key, the
            // earlier group owns it. A name repeated inside one group's array adds only one key.
            DefaultModLookup = new ModMatchMaskSet
            {
                {
                    "Zombies & Deamons", new[] {"ZombiesDeamons", "ZombiesDemons", "RyansZombiesDemons"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 501966277,
                        MainUrl = "http://www.armaholic.com/page.php?id=28958",
                        ManualDownloadUrl = "http://www.armaholic.com/page.php?id=28958"
                    },
                    "ModAuthorOne"
                },
                {
                    "PLAYERUNKNOWN's Battle Royale for Arma 3",
                    new[]
                    {
                        "PLAYERUNKNOWNsBattleRoyaleforArma",
                        "PLAYERUNKNOWNsBattleRoyaleforArma",
                        "PLAYERUNKNOWNsBattleRoyale",
                        "PUsBattleRoyale",
                        "BattleRoyale"
                    },
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 421900169,
                        MainUrl = null,
                        ManualDownloadUrl = "http://battleroyalegames.com/"
                    }
                },
                {
                    "ASDG JointRails",
                    new[] {"ASDGJR", "ASDGJointRails"},
                    new SuggestedModsRegistryItemData
                    {
                        ManualDownloadUrl = "http://www.armaholic.com/page.php?id=23242",
                        MainUrl =
                            "https://steamcommunity.com/linkfilter/?url=http://forums.publisher.example/showthread.php?167522-ASDG-Joint-Rails"
                    },
                    "asdg_jointrails"
                },
                {
                    "NATO SF & Russian Spetsnaz Vehicles",
                    new[] {"masvehicles", "NATOSFRussianSpetsnazVehicles", "NATOSFSpetsnazVehicles"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 501552467,
                        ManualDownloadUrl = "http://www.armaholic.com/page.php?id=27652",
                        MainUrl = "http://www.armaholic.com/page.php?id=27652"
                    }
                },
                {
                    "NATO SF & Russian Spetsnaz Weapons",
                    new[] {"NATO_Rus_Weapons", "NATOSFSpetsnazWeapons"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 500929500,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "USSOCOM Vehicles",
                    new[] {"ussocom_Vehicles_mas"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 578682379,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "UK Special Operation Forces Vehicles",
                    new[] {"UKSF_Vehicles_mas", "UKSpecialOperationForcesVehicles"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 578720716,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "UK Special Operation Forces Units",
                    new[] {"UKSF_mas", "UKSpecialOperationForces"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 555898011,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "USMC Vehicles",
                    new[] {"USMC_Vehicles_mas", "USMCVehicles"},
                    new SuggestedModsRegistryItemData(578721643, null, null)
                },
                {
                    "USMC Units",
                    new[] {"USMC_mas", },
                    new SuggestedModsRegistryItemData(550734265, null, null)
                },
                {
                    "Russion GRU Units",
                    new[] {"RussianGRU_mas", },
                    new SuggestedModsRegistryItemData(549905030, null, null)
                },
                {
                    "Russion GRU Vehicles",
                    new[] {"RussianGRU_Vehicles_mas", },
                    new SuggestedModsRegistryItemData(578690108, null, null)
                },
                {
                    "World War 2 Units",
                    new[] {"WW2_units_mas", },
                    new SuggestedModsRegistryItemData(690552013, null, null)
                },
                {
                    "RHS: United States Forces",
                    new[] {"RHSUnitedStatesForces", "RHSUSA"},
                    new SuggestedModsRegistryItemData("http://www.rhsmods.org/downloads",
                        "http://www.rhsmods.org/mod/2"),
                    "rhsusaf"
                },
                {
                    "RHS: Armed Forces Of The Russian Federation",
                    new[] {"RHSArmedForcesOfTheRussianFederation", "RHSAFRF"},
                    new SuggestedModsRegistryItemData("http://www.rhsmods.org/downloads",
                        "http://www.rhsmods.org/mod/1"),
                    "rhsafrf"
                },
                {
                    "RHS: Green Forces",
                    new[] {"RHSGref", "RHSGreenForces"},
                    new SuggestedModsRegistryItemData("http://www.rhsmods.org/downloads",
                        "http://www.rhsmods.org/mod/3"),
                    "rhsgref"
                },
                {
                    "Exile",
                    new[] {"Exile", "ExileMod"},
                    new SuggestedModsRegistryItemData
                    {
                        ManualDownloadUrl = "http://www.exilemod.com/downloads/",
                        MainUrl = "http://www.exilemod.com/"
                    },
                    "exile"
                },
                {
                    "Epoch",
                    new[] {"Epoch", "EpochMod"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 421839251,
                        MainUrl = "http://www.epochmod.com/",
                        ManualDownloadUrl = "http://epochmod.com/"
                    }
                },
                {
                    "CUP Terrains - Maps",
                    new[] {"CUPTerrainsMaps", "cupmaps"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 583544987,
                        MainUrl = "http://cup-arma3.org/download/",
                        ManualDownloadUrl = "http://cup-arma3.org/download/"
                    },
                    new[] {"cup_terrains_maps"},
                    new[]
                    {
                        "Rahmadi",
                        "Sahrani",
                        "Southern Sahrani",
                        "United Sahrani",
                        "Porto",
                        "Utes",
                        "Chernarus",
                        "Desert",
                        "Takistan",
                        "Zargabad",
                        "Shapur",
                        "Proving Grounds",
                        "Bukovina",
                        "Bystrica",
                        "Takistan Mountains",
                        "Summer Chernarus"
                    }
                },
                {
                    "CUP Terrains - Core",
                    new[] {"CUPTerrainsCore", "cupcore"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 583496184,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    },
                    new[] {"cup_terrains_core"}
                },
                {
                    "CUP Vehicles",
                    new[] {"cupvehicles"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 541888371,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    },
                    new[] {"cup_vehicles"}
                },
                {
                    "CUP Weapons",
                    new[] {"cupweapons"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 497660133,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    },
                    new[] {"cup_weapons"}
                },
                {
                    "CUP Units",
                    new[] {"cupunits"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 497661914,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    },
                    new[] {"cup_units"}
                },
                {
                    "CUP ACE3 Compatibility Addon - Weapons",
                    new[] {"CUPACE3CompatibilityAddonWeapons"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 549676314,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    }
                },
                {
                    "CUP ACE3 Compatibility Addon - Vehicles",
                    new[] { "CUPACE3CompatibilityAddonVehicles" },
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 621650475,
                        MainUrl = "http://cup-arma3.org/download",
                        ManualDownloadUrl = "http://cup-arma3.org/"
                    }
                },
                {
                    "CBA_A3",
                    new[]
                    {
                        "CBA_A3", "CBAA3", "CommunityBasedAddons", "CommunityBasedAddon", "CBA",
                        "CommunityBasedAddonsforArma", "CommunityBaseAddons"
                    },
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 450814997,
                        MainUrl = "https://forums.publisher.example/topic/168277-cba-community-base-addons-arma-3/",
                        ManualDownloadUrl = "https://forums.publisher.example/topic/168277-cba-community-base-addons-arma-3/"
                    }
                },
                {
                    "Advanced Combat Environment 3 (ACE3)",
                    new[] {"AdvancedCombatEnvironment3", "ACE", "AdvancedCombatEnvironment"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 463939057,
                        MainUrl = "http://ace3mod.com/wiki/user/installation-guide.html",
                        ManualDownloadUrl = "http://ace3mod.com/"
                    }
                },
                {
                    "Advanced Banana Environment (ABE)",
                    new[] {"AdvancedBananaEnvironment", "ABE"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 659475664,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "Advanced Combat Environment Extras",
                    new[] {"ACEX", "AdvancedCombatEnvironmentExtras"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 708250744,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "Operation: TREBUCHET (OPTRE)",
                    new[] {"OperationTREBUCHET", "optre"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 470585513,
                        MainUrl =
                            "https://forums.publisher.example/topic/180222-operation-trebuchet-total-conversion-mod-for-arma-3/",
                        ManualDownloadUrl =
                            "https://forums.publisher.example/topic/180222-operation-trebuchet-total-conversion-mod-for-arma-3/"
                    }
                },
                {
                   "TRYK's Multi-Play Unifrom's pack",
                    new[] {"TRYKsMultiPlayUnifromspack", "TRYKuniforms", "TRYK"},
                    new SuggestedModsRegistryItemData
                    {
                        ManualDownloadUrl =
                            "http://www.armaholic.com/page.php?id=26661",
                        MainUrl =
                            "https://forums.publisher.example/topic/172261-tryks-multi-play-uniforms/"
                    }
                },
                {
                    "ADR-97 Weapon Pack (Official Mod)",
                    new[] { "ADR97WeaponPack", "ADR97", "OfficialMod" },
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 669962280,
                        MainUrl = null,
                        ManualDownloadUrl = null
                    }
                },
                {
                    "Task Force Radio",
                    new[] { "TaskForceRadio", "TFAR", "TaskForceArma3radio", "TaskForceArrowheadRadio" },
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 620019431,
                        MainUrl =
                            "http://radio.task-force.ru/en/",
                        ManualDownloadUrl =
                            "http://radio.task-force.ru/en/"
                    }
                },
                {
                    "Esseker map",
                    new[] {"Esseker"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 498101407,
                        MainUrl =
                            null,
                        ManualDownloadUrl =
                            null,
                    },
                    new[] {"Esseker"},
                    new[] {"Esseker"}
                },
                {
                    "Australia map",
                    new[] {"Australia"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 485417177,
                        MainUrl =
                            null,
                        ManualDownloadUrl =
                            null,
                    },
                    null,
                    new[] {"Australia"}
                },
                {
                    "Nam map",
                    new[] {"Nam"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 501689302,
                        MainUrl =
                            null,
                        ManualDownloadUrl =
                            null,
                    },
                    null,
                    new[] {"Nam"}
                },
                {
                    "Namalsk map",
                    new[] {"Namalsk"},
                    new SuggestedModsRegistryItemData("http://www.exilemod.com/downloads/",
                        "https://forums.publisher.example/topic/188868-namalsk-for-arma-3/"),
                    null,
                    new[] {"Namalsk"}
                },
                {
                    "Wake Island map",
                    new[] {"WakeIsland", "Wake"},
                    new SuggestedModsRegistryItemData(339479337, null, null)
                },
                {
                    "Isla Abramia map",
                    new[] { "IslaAbramia", "Abramia", "IslandAbramia" },
                    new SuggestedModsRegistryItemData(648775794, null, null)
                },
                {
                    "Island Panthera map",
                    new[] { "IslandPanthera", "Panthera", "IslaPanthera" },
                    new SuggestedModsRegistryItemData(708278910, null, null)
                },
                {
                    "Isla Duala map",
                    new[] { "IslaDuala", "Duala", "IslandDiala" },
                    new SuggestedModsRegistryItemData(714149065, null, null)
                },
                {
                    "Lingor Island map",
                    new[] { "LingorIsland", "Lingor", "IslandLingor" },
                    new SuggestedModsRegistryItemData(718649903, null, null)
                },
                {
                    "Bozcaada map",
                    new[] { "Bozcaada" },
                    new SuggestedModsRegistryItemData(524622628, null, null)
                },
                {
                    "Imrali Island map",
                    new[] { "ImraliIsland", "Imrali" },
                    new SuggestedModsRegistryItemData(317432405, null, null)
                },
                {
                    "Napf Island map",
                    new[] { "NapfIslandA", "NapfIslandA3", "Napf" },
                    new SuggestedModsRegistryItemData(635780806, null, null)
                },
                {
                    "Warlords",
                    new[] { "Warlords" },
                    new SuggestedModsRegistryItemData(462357997, null, null)
                },
                {
                    "ShackTac User Interface",
                    new[] { "ShackTacUserInterface", "STUI" },
                    new SuggestedModsRegistryItemData(498740884, null, null)
                },
                {
                    "The Unsung Vietnam War Mod",
                    new[] { "Unsung", "UnsungMod", "uns" },
                    new SuggestedModsRegistryItemData("http://armanam.eu/downloads.html", "http://armanam.eu/")
                },
                {
                    "Kunduz, Afghanistan map",
                    new[] { "KunduzAfghanistan", "Kunduz" },
                    new SuggestedModsRegistryItemData(421620913, null, null),
                    null, 
                    new [] {"Kunduz"}
                },
                {
                    "Alaska 2035 map",
                    new[] { "Alaska2035", "Alaska" },
                    new SuggestedModsRegistryItemData(542565583, null, null)
                },
                {
                    "Bornholm map",
                    new[] { "Bornholm" },
                    new SuggestedModsRegistryItemData(428181330, null, null),
                    null, 
                    new [] {"Bornholm"}
                },
                {
                    "Atlantis ARMA 3 map",
                    new[] { "AtlantisARMA3map", "Atlantis" },
                    new SuggestedModsRegistryItemData(472653932, null, null)
                },
                {
                    "Porquerolles Island map",
                    new[] { "PorquerollesIsland", "Porquerolles" },
                    new SuggestedModsRegistryItemData(639497064, null, null)
                },
                {
                    "Evergreen map",
                    new[] {"Evergreen"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 506751792
                    }
                },
                {
                    "Angel Island map",
                    new[] {"AngelIsland"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 550757941
                    }
                },
                {
                    "Sugar Lake map",
                    new[] {"SugarLake"},
                    new SuggestedModsRegistryItemData
                    {
                        SteamId = 472119524
                    }
                },
                {
                    "Kerama Islands map",
                    new[] { "KeramaIslands", "Kerama" },
                    new SuggestedModsRegistryItemData(682140680, null, null)
                },
                {
                    "Extended Base Mod", 
                    new [] {"ExtendedBaseMod", "ExtendedBaseModExile", "ExtendedBase"},
                    new SuggestedModsRegistryItemData(421620913, null, null)
                },
                {
                    "ASR AI3", 
                    new [] {"ASRAI3", "ASR_AI3"},
                    new SuggestedModsRegistryItemData(642457233, null, null)
                },
                {"WSPatch", new []{"WSPatch"}, new SuggestedModsRegistryItemData(489312885, null, null), new[] { "WSPatch" }},
                {"WSWeapons", new []{"WSWeapons"}, new SuggestedModsRegistryItemData(489302738, null, null), new[] { "WSWeapons" }},
                {"WSMaps", new []{"WSMaps"}, new SuggestedModsRegistryItemData(489257101, null, null), new[] { "WSMaps" }},
                {"Bundeswehr mod", new []{"BUNDESWEHR", "BWMod"}, new SuggestedModsRegistryItemData("http://bwmod.de/index.php/inhalt/download", "http://bwmod.de/")},
                {"Arma Enhanced Movement", new []{ "Arma Enhanced Movement", "AEM"}, new SuggestedModsRegistryItemData(333310405)},
                {"Jurassic Arma - Raptor Pack", new []{ "JurassicArmaRaptorPack", "JurassicArma", "RaptorPack" }, new SuggestedModsRegistryItemData(332909923)}, 
                {"RZ Infection for Exile", new []{ "RZInfection_for_Exile", "RZInfectionforExile", "RZInfection", "RZInfectionExile", "ZombiesandDemonsInfectionForExileCompatibility"}, new SuggestedModsRegistryItemData(614815221, "http://www.exilemod.com/topic/10999-rz-infection-v03-updated-for-096new-override-file/")},
                {"Tactical Battlefield", new []{ "TacBF", "TacticalBattlefield" }, new SuggestedModsRegistryItemData(614815221, "http://www.tacticalbattlefield.net/forum/app.php/page/download", "http://www.tacticalbattlefield.net")},
                {"MCC Sandbox", new []{"MCCSandbox", "MCCSandbox4MissionMakingTheEasyWay"}, new SuggestedModsRegistryItemData(338988835, "http://mccsandbox.wikia.com/wiki/Getting_started", "http://mccsandbox.wikia.com/wiki/MCCSandbox_Wiki")},
                {"Army of the Czech Republic", new[] { "ACRA", "ArmyoftheCzechRepublic" }, new SuggestedModsRegistryItemData(432400996)},
                {"Army of the Czech Republic - CUP", new[] { "ACRA3CUP", "ArmyoftheCzechRepublicCup" }, new SuggestedModsRegistryItemData(666726808)},
                {"JSRS3: DragonFyre EDEN", new[] { "JSRSEDEN", "DragonFyreEden", "JSRSDragonFyreEden" }, new SuggestedModsRegistryItemData("http://www.armaholic.com/page.php?id=27842", "http://www.armaholic.com/page.php?id=27842")},
                {"JSRS3: DragonFyre LITE", new[] { "JSRSLITE", "DragonFyreLite", "JSRSDragonFyreLite" }, new SuggestedModsRegistryItemData("http://www.armaholic.com/page.php?id=28211", "http://www.armaholic.com/page.php?id=28211")},
                {"JSRS4: Apex", new[] { "JSRS4APEX", "JSRSAPEX" }, new SuggestedModsRegistryItemData("http://jsrs-studios.com/", "https://forums.publisher.example/topic/187343-jsrs4-apex/")},
                {"ALiVE", new[] { "ALiVE", "Alivemod", "Arma3Alive" }, new SuggestedModsRegistryItemData(620260972)},
                {"Iron Front in Arma LITE", new[] { "IFA3LITE", "IronFrontinArmaLite", "IronFrontinArm3Lite" }, new SuggestedModsRegistryItemData(660460283)},
                {"USS Iowa BB-61", new[] { "USSIowaBB61", "Iowa", "ussiowa", "USSIowaBB" }, new SuggestedModsRegistryItemData(330941960)},
                {"USS Nimitz", new[] { "USSNimitz", "Nimitz" }, new SuggestedModsRegistryItemData(643530417)},
                {"FA-18 Super Hornet", new[] { "FA18SuperHornet", "FA18" }, new SuggestedModsRegistryItemData(385797476)},
                {"FA-18X Black Wasp", new[] { "FA18XBlackWasp", "FA18X", "BlackWasp" }, new SuggestedModsRegistryItemData(325853043)},
                {"F-14D Tomcat", new[] { "F14DTomcat", "F14D" }, new SuggestedModsRegistryItemData(537154025)},
                {"F-16C Fighting Falcon", new[] { "F16CFightingFalcon", "F16C" }, new SuggestedModsRegistryItemData(366423278)},
                {"FIR AWS (AirWeaponSystem) US", new[] { "FIRAWSAirWeaponSystemUS", "FIR", "FIRAIRWEAPONSYSTEM" }, new SuggestedModsRegistryItemData(366425329)},
                {"FHQ Firearms and Weapons Pack", new[] { "FHQFirearmsandWeaponsPack", "FHQFirearmsandWeapons", "FHQFirearms" }, new SuggestedModsRegistryItemData(402601958, "http://www.armaholic.com/page.php?id=28319", "http://www.armaholic.com/page.php?id=28319")},
                {"FHQ Accessories", new[] { "FHQAccessories", "FHQAccessoriesPack" }, new SuggestedModsRegistryItemData(388697912, "http://www.armaholic.com/page.php?id=20393", "http://www.armaholic.com/page.php?id=20393")},
                {"MRT Accessory Functions", new[] { "MRTAccessoryFunctions", "MRTAccFncs", "mrt_accfncs" }, new SuggestedModsRegistryItemData(598721423)},
                {"Personal Arsenal", new[] { "PersonalArsenal" }, new SuggestedModsRegistryItemData(457905859, "http://www.armaholic.com/page.php?id=27021", "http://www.armaholic.com/page.php?id=27021")},
                {"VAA - Virtual Arsenal Anywhere", new[] { "VA", "VAA", "VAAVirtualArsenalAnywhere" }, new SuggestedModsRegistryItemData(287108427, "http://www.armaholic.com/page.php?id=26269", "http://www.armaholic.com/page.php?id=26269")},
                {"NIArms Core", new[] { "NIArmsCore", "NIArms" }, new SuggestedModsRegistryItemData(667454606), new[] {"ModAuthorTwo"}},
                {"NIArms G36 Rifles", new[] { "NIArmsG36Rifles", "NIArmsG36" }, new SuggestedModsRegistryItemData(594378620), new[] {"ModAuthorTwo"}},
                {"NIArms AK Rifles", new[] { "NIArmsAKRifles", "NIArmsAK" }, new SuggestedModsRegistryItemData(667352839), new[] {"ModAuthorTwo"}},
                {"NIArms AR15 Rifles", new[] { "NIArmsAR15Rifles", "NIArmsAR15" }, new SuggestedModsRegistryItemData(667396202), new[] {"ModAuthorTwo"}},
                {"NIArms AUG Rifles", new[] { "NIArmsAUGRifles", "NIArmsAUG" }, new SuggestedModsRegistryItemData(637519731), new[] {"ModAuthorTwo"}},
                {"NIArms AWM Rifles", new[] { "NIArmsAWMRifles", "NIArmsAWM" }, new SuggestedModsRegistryItemData(509730197), new[] {"ModAuthorTwo"}},
                {"NIArms FAL Rifles", new[] { "NIArmsFALRifles", "NIArmsFAL" }, new SuggestedModsRegistryItemData(410126510), new[] {"ModAuthorTwo"}},
                {"NIArms G3 Rifles", new[] { "NIArmsG3Rifles", "NIArmsG3" }, new SuggestedModsRegistryItemData(667375637), new[] {"ModAuthorTwo"}},
                {"NIArms M14 Rifles", new[] { "NIArmsM14Rifles", "NIArmsM14" }, new SuggestedModsRegistryItemData(667386534), new[] {"ModAuthorTwo"}},
                {"NIArms M1903 Springfield Rifles", new[] { "NIArmsM1903SpringfieldRifles", "NIArmsM1903SpringfieldRifles", "NIArmsM1903Rifles", "NIArmsM1903" }, new SuggestedModsRegistryItemData(592597011), new[] {"ModAuthorTwo"}},
                {"NIArms M60 GPMGs", new[] { "NIArmsM60GPMGs", "NIArmsM60" }, new SuggestedModsRegistryItemData(667337236), new[] {"ModAuthorTwo"}},
                {"NIArms MP5 SMGs", new[] { "NIArmsMP5SMGs", "NIArmsMP5" }, new SuggestedModsRegistryItemData(330924923), new[] {"ModAuthorTwo"}},
                {"NIArms Minimi LMGs", new[] { "NIArmsMinimiLMGs", "NIArmsMinimi" }, new SuggestedModsRegistryItemData(509714345), new[] {"ModAuthorTwo"}},
                {"NIArms SG510 Rifles", new[] { "NIArmsSG510Rifles", "NIArmsSG510" }, new SuggestedModsRegistryItemData(592647598), new[] {"ModAuthorTwo"}},
                {"NIArms Minigun", new[] { "NIArmsMinigun" }, new SuggestedModsRegistryItemData(702907405), new[] {"ModAuthorTwo"}},
                {"SU-35 Flanker E", new[] { "SU35FlankerE", "SU35Flanker" }, new SuggestedModsRegistryItemData(385873566)},
                {"British Armed Forces", new[] { "BAF", "BAFAIO", "BritishArmedForces", "BritishArmedForcesFactionAllInOne", "BritishArmyFaction" }, new SuggestedModsRegistryItemData(425665761)},
                {"Leights OPFOR Pack", new[] { "LeightsOPFORPackOFFICIAL", "LeightsOPFORPack", "LeightsOPFOR" }, new SuggestedModsRegistryItemData(509966175)},
                {"VSM - Gear Pack v1", new[] { "VSMGearPack", "VSMGearPackv1", "VSM" }, new SuggestedModsRegistryItemData(605161675)},
                {"VSM - MX/BLUFOR Replacement Pack", new[] { "VSMMXBLUFORReplacementPack", "VSMMXBLUFOR", "VSMBLUFOR" }, new SuggestedModsRegistryItemData(613796192)},
                {"VSM - FaceMasks", new[] { "VSMFaceMasks", "FaceMasks" }, new SuggestedModsRegistryItemData(703528604)},
                {"Advanced Towing", new[] { "AdvancedTowing" }, new SuggestedModsRegistryItemData(639837898)},
                {"ACD - Arma 3 Containers And Decorations", new[] { "ACD", "ACDArma3ContainersAndDecorations" }, new SuggestedModsRegistryItemData(689845793)},
                {"Diyala map", new[] { "DiyalaMap", "Diyala", "DiyalaIraq", "DiyalaIraqV10", "DiyalaProvinzIraq" }, new SuggestedModsRegistryItemData(680808574)},
                {"Alibad map", new[] { "Alibad", "AlibadMap" }, new SuggestedModsRegistryItemData(700815653)},
                {"PLP Urban Packs: Barriers and Fences", new[] { "PLPUrbanPacksBarriersandFences", "PLPUrbanPacks", "PLPBarriersandFences" }, new SuggestedModsRegistryItemData(701300272)},
                {"PLP Containers", new[] { "PLPContainers" }, new SuggestedModsRegistryItemData(504690333)},
                {"PLP Markers", new[] { "PLPMarkers" }, new SuggestedModsRegistryItemData(495275491)},
                {"PLP Beach Objects", new[] { "PLPBeachObjects" }, new SuggestedModsRegistryItemData(488686521)},
                {"RDS Civilian Pack", new[] { "RDSCivilianPack", "RDS", "RDSCivpack", "RDSCiv"}, new SuggestedModsRegistryItemData(612930542)},
                {"F-15 Eagle", new[] { "F15Eagle", "F15" }, new SuggestedModsRegistryItemData(582478120)},
                {"Action Button Mod", new[] { "ActionButtonMod" }, new SuggestedModsRegistryItemData(330927362)},
                {"Vietnam map", new[] { "Vietnam", "Vietnammap"}, new SuggestedModsRegistryItemData(667610088)},
                {"Air Cav Vietnam", new[] { "AirCavVietnam", "ACV"}, new SuggestedModsRegistryItemData(550873311)},
                {"Spec4Gear", new[] { "Spec4Gear", "Spec4Vests" }, new SuggestedModsRegistryItemData(698078148)},
                {"EricJ Weapons Pack", new[] { "EricJWeaponsPack" }, new SuggestedModsRegistryItemData(667711976)},
                {"EricJ Wipeout", new[] { "EricJWipeout" }, new SuggestedModsRegistryItemData(667732385)},
                {"Chernobyl Zone map", new[] { "ChernobylZone" }, new SuggestedModsRegistryItemData(692082939)},
                {"KSK 2035 - Tropic", new[] { "KSK2035Tropic", "KommandoSpezialkrafte2035" }, new SuggestedModsRegistryItemData(705947357)},
                {"FAP Units (Foes & Allies Pack)", new[] { "FAPUnitsFoesAlliesPack", "FAPUnits", "FAP" }, new SuggestedModsRegistryItemData(656514091)},
                {"Arma 3 With Purista Font", new[] { "Arma3WithPuristaFont", "Purista" }, new SuggestedModsRegistryItemData(625815177)}
            };
            // The assignment and the indexing happen under the write lock, as Update does them.
            // This way the field and both dictionaries are published together under one protocol.
            RegistryLock.EnterWriteLock();
            try
            {                
                // From here on, ModLookup is the set that Update clears and refills. The static
                // constructor is the only place this readonly field can be assigned.
                ModLookup = DefaultModLookup;
                // Builds both dictionaries from the built-in entries. Without this call they would
                // stay null, and the first Resolve or ResolveMod would throw when it calls
                // ContainsKey.
                UpdatePivots(ModLookup);
            }
            finally
            {
                // Released in finally so that an exception from UpdatePivots cannot leave the lock
                // held. A held lock would block every later lookup and update.
                RegistryLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Rebuilds both indexes from scratch, walking every entry in the set's enumeration order.
        /// The method takes no lock itself; both callers here hold the write lock around it. That
        /// matters because each new dictionary is assigned to its field before it is filled, so an
        /// unlocked read could see a half-built index. An empty set gives two empty dictionaries,
        /// and lookups then find nothing instead of failing.
        /// </summary>
        public static void UpdatePivots(ModMatchMaskSet modLookup)
        {
            // A fresh dictionary replaces the old one, so names dropped from the set disappear
            // from the index. The invariant-culture, case-insensitive comparer decides which names
            // count as duplicates.
            _lookupMap = new Dictionary<string, ModMatchMask>(StringComparer.InvariantCultureIgnoreCase);
            // ContainsKey guards Add, which would otherwise throw on a repeated key. Example:
            // entry A lists "CBA" and a later entry B lists "cba". The comparer treats them as one
            // key, so the key stays mapped to A and B's spelling is skipped. A lookup for "Cba"
            // then returns A.
            foreach (var modMatchType in modLookup)
                foreach (var possibleName in modMatchType.PossibleModNames)
                    if (!_lookupMap.ContainsKey(possibleName))
                        _lookupMap.Add(possibleName, modMatchType);

            // Second index, built the same way over Signatures. An entry whose Signatures is empty
            // adds no keys here, so Resolve can never return it. It can still be found by name
            // through ResolveMod.
            _signatureSuggestionMap = new Dictionary<string, ModMatchMask>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var modMatchType in modLookup)
                foreach (var signature in modMatchType.Signatures)
                    if (!_signatureSuggestionMap.ContainsKey(signature))
                        _signatureSuggestionMap.Add(signature, modMatchType);
        }

        /// <summary>
        /// This is an iterator: nothing in the body runs, and no lock is taken, until the caller
        /// starts enumerating. The read lock is held for the whole enumeration and released by the
        /// finally. That happens when the loop ends or the enumerator is disposed, so callers
        /// should use foreach or dispose the enumerator; while the lock is held, Update waits. A
        /// ReaderWriterLockSlim lock belongs to the thread that took it, so the enumeration must
        /// finish on the thread that started it.
        /// </summary>
        public IEnumerable<ModMatchMask> Resolve(ServerRowViewModel server)
        {
            // Acquired on the first MoveNext, not when Resolve is called. Creating the sequence
            // and never enumerating it therefore takes no lock at all.
            RegistryLock.EnterReadLock();
            try
            {
                // Each signature is looked up on its own, so an entry is yielded once for every
                // signature that matches it and may appear more than once. Example: simplified
                // signatures "a", "b" and "c", where only "a" and "c" are keys and both map to
                // entry X, yield X twice. A server with no matching signature yields an empty
                // sequence.
                foreach (var signature in server.SimlifiedSignatures)
                    if (_signatureSuggestionMap.ContainsKey(signature))
                        yield return _signatureSuggestionMap[signature];
            }
            finally
            {
                // Reached when enumeration completes normally, and also when a partly consumed
                // enumerator is disposed. foreach disposes it on break or on an exception.
                RegistryLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Replaces the working set's contents with the given suggestions and rebuilds both
        /// indexes, all under the write lock, so lookups wait until the new indexes are complete.
        /// Nothing from the built-in entries is re-added here. After this call only the supplied
        /// items are indexed, and an empty sequence leaves both indexes empty.
        /// </summary>
        public static void Update(IEnumerable<SuggestedModInfo> suggestions)
        {
            try
            {
                // Taken before Clear so that no reader sees the set or the indexes halfway through
                // the rebuild.
                RegistryLock.EnterWriteLock();
                // Clearing first means a suggestion with the same name as a built-in entry
                // replaces it rather than adding to it.
                ModLookup.Clear();

                // The suggestions sequence is enumerated while the write lock is held, so a slow
                // or lazily computed source makes every reader wait that long. An exception from
                // the enumeration itself is not caught here. It leaves the method after Clear and
                // skips UpdatePivots, and the outer finally still releases the lock.
                foreach (var item in suggestions)
                {
                    // A failure on one item is swallowed. A suggestion that Add rejects is
                    // dropped, while the remaining items are still added and indexed.
                    try
                    {
                        // Only the name, the alternative names and three link fields are passed.
                        // WorkshopId becomes SteamId, WebsiteUrl becomes MainUrl, and DownloadUrl
                        // becomes ManualDownloadUrl.
                        ModLookup.Add(item.ModName, item.AlternativeModNames,
                            new SuggestedModsRegistryItemData
                            {
                                SteamId = item.WorkshopId,
                                MainUrl = item.WebsiteUrl,
                                ManualDownloadUrl = item.DownloadUrl
                            });
                    }
                    catch (Exception)
                    {
                    }
                }
               
                // Indexing runs only after every item is in the set. Duplicate names among the new
                // items are settled by the set's enumeration order, with the first one winning.
                UpdatePivots(ModLookup);
            }
            finally
            {
                // Released in finally so that a failure while clearing, adding or indexing cannot
                // leave readers blocked for good.
                RegistryLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Callers must handle null, which is returned whenever the mod's normalized name matches
        /// no key in the name index.
        /// </summary>
        [CanBeNull]
        public ModMatchMask ResolveMod(ServerRowViewModel server, ModViewModel mod)
        {
            try
            {
                // Holding the read lock makes ContainsKey and the indexer below see the same
                // dictionary, because no rebuild can swap it between the two calls.
                RegistryLock.EnterReadLock();

                // A new normalizer is created on each call. Only the NormalizedNameLevel2 form of
                // its result is used as the key.
                var normalizer = new ModNameNormalizer();
                var name = normalizer.Normalize(mod.ModName);

                // The match is exact on the normalized form, apart from case, which the
                // dictionary's comparer ignores. No partial match is tried, so a name whose
                // normalized form is not any entry's possible name returns null.
                if (_lookupMap.ContainsKey(name.NormalizedNameLevel2))
                    return _lookupMap[name.NormalizedNameLevel2];
                else
                    return null;
            }
            finally
            {
                // Runs on both the found and the not-found path, because a return inside try still
                // runs finally before leaving the method.
                RegistryLock.ExitReadLock();
            }
        }
    }
}
