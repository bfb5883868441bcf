using System.Collections.Generic;

public static class LevelLibrary 
{
	private static List<WorldInfo> m_Worlds = new List<WorldInfo>();
	private static bool m_bLoaded = false;
	
	public static void Initialize()
	{
		if(m_bLoaded)
			return;
		
		// World 1
		WorldInfo world1 = new WorldInfo();
		m_Worlds.Add(world1);
		
		// Level 1            
		LevelInfo level1 = new LevelInfo("tentacle");
		level1.boardPowers.Add(4, BoardPower.DoubleLetter);
		level1.boardPowers.Add(3, BoardPower.DoubleLetter);
		world1.levels.Add(level1);
		
		// Level 2
		LevelInfo level2 = new LevelInfo("tentacle");
		world1.levels.Add(level2);
        level2.scoreForStars[0] = 1000;
        level2.scoreForStars[1] = 2000;
        level2.scoreForStars[2] = 3000;
		
		// Level 3
		LevelInfo level3 = new LevelInfo("blob");
		world1.levels.Add(level3);
        level3.scoreForStars[0] = 2000;
        level3.scoreForStars[1] = 3000;
        level3.scoreForStars[2] = 4000;
		
		// Level 4
        LevelInfo level4 = new LevelInfo("slug", "slug");
		world1.levels.Add(level4);
        level4.scoreForStars[0] = 3000;
        level4.scoreForStars[1] = 4000;
        level4.scoreForStars[2] = 5000;
		
		// Level 5
		LevelInfo level5 = new LevelInfo("multieye");
		level5.boardPowers.Add(2, BoardPower.DoubleLetter);
		world1.levels.Add(level5);
        level5.scoreForStars[0] = 3500;
        level5.scoreForStars[1] = 4000;
        level5.scoreForStars[2] = 5000;
		
		// Level 6
        LevelInfo level6 = new LevelInfo("octopus");
		level6.boardPowers.Add(3, BoardPower.DoubleLetter);
		world1.levels.Add(level6);
        level6.scoreForStars[0] = 3500;
        level6.scoreForStars[1] = 3900;
        level6.scoreForStars[2] = 4200;
		
		// Level 7
        LevelInfo level7 = new LevelInfo("lightningbolt", "tentacle");
		level7.boardPowers.Add(4, BoardPower.DoubleLetter);
		world1.levels.Add(level7);
        level7.scoreForStars[0] = 3000;
        level7.scoreForStars[1] = 3400;
        level7.scoreForStars[2] = 3900;
		
		// Level 8
        LevelInfo level8 = new LevelInfo("lightningbolt", "slug", "lightningbolt");
		level8.boardPowers.Add(3, BoardPower.DoubleLetter);
		world1.levels.Add(level8);
        level8.scoreForStars[0] = 3000;
        level8.scoreForStars[1] = 4000;
        level8.scoreForStars[2] = 5000;
		
		// Level 9
        LevelInfo level9 = new LevelInfo("lightningbolt", "blob");
        world1.levels.Add(level9);
        level9.scoreForStars[0] = 2700;
        level9.scoreForStars[1] = 3500;
        level9.scoreForStars[2] = 4100;
		
		// Level 10
        LevelInfo level10 = new LevelInfo("lightningbolt", "multieye", "blob");
		level10.boardPowers.Add(3, BoardPower.DoubleLetter);
		level10.boardPowers.Add(4, BoardPower.DoubleLetter);
		level10.boardPowers.Add(5, BoardPower.DoubleLetter);
		level10.boardPowers.Add(6, BoardPower.DoubleLetter);
		world1.levels.Add(level10);
        level10.scoreForStars[0] = 3000;
        level10.scoreForStars[1] = 4000;
        level10.scoreForStars[2] = 4500;
		
		// Level 11
        LevelInfo level11 = new LevelInfo("octopus", "blob");
		level11.boardPowers.Add(1, BoardPower.DoubleLetter);
		level11.boardPowers.Add(4, BoardPower.DoubleLetter);
		level11.boardPowers.Add(5, BoardPower.DoubleLetter);
		world1.levels.Add(level11);
        level11.scoreForStars[0] = 2500;
        level11.scoreForStars[1] = 3000;
        level11.scoreForStars[2] = 3500;
		
		// Level 12
        LevelInfo level12 = new LevelInfo("blob", "slug", "lightningbolt");
		level12.boardPowers.Add(1, BoardPower.DoubleLetter);
		world1.levels.Add(level12);
        level12.scoreForStars[0] = 3000;
        level12.scoreForStars[1] = 3500;
        level12.scoreForStars[2] = 4000;
		
		// Level 13
        LevelInfo level13 = new LevelInfo("tentacle");
		level13.boardPowers.Add(3, BoardPower.DoubleWord);
		world1.levels.Add(level13);
        level13.scoreForStars[0] = 3000;
        level13.scoreForStars[1] = 4000;
        level13.scoreForStars[2] = 5000;
		
		// Level 14
        LevelInfo level14 = new LevelInfo("multieye", "blob");
		level14.boardPowers.Add(3, BoardPower.DoubleLetter);
		level14.boardPowers.Add(5, BoardPower.DoubleWord);
		world1.levels.Add(level14);
        level14.scoreForStars[0] = 2500;
        level14.scoreForStars[1] = 3000;
        level14.scoreForStars[2] = 3500;
		
		// Level 15
        LevelInfo level15 = new LevelInfo("tentacle", "tentacle");
		level15.boardPowers.Add(3, BoardPower.DoubleWord);
		level15.boardPowers.Add(5, BoardPower.DoubleLetter);
		level15.boardPowers.Add(6, BoardPower.DoubleLetter);
		level15.boardPowers.Add(7, BoardPower.DoubleLetter);
		world1.levels.Add(level15);
        level15.scoreForStars[0] = 3500;
        level15.scoreForStars[1] = 4500;
        level15.scoreForStars[2] = 5000;

        // Level 16
        LevelInfo level16 = new LevelInfo("spikeyshell");
        level16.boardPowers.Add(3, BoardPower.DoubleLetter);
        level16.boardPowers.Add(5, BoardPower.DoubleLetter);
        level16.boardPowers.Add(7, BoardPower.DoubleLetter);
        world1.levels.Add(level16);
        level16.scoreForStars[0] = 2500;
        level16.scoreForStars[1] = 3000;
        level16.scoreForStars[2] = 3500;

        // Level 17
        LevelInfo level17 = new LevelInfo("blob", "blob", "blob");
        level17.boardPowers.Add(3, BoardPower.AttackAll);
        world1.levels.Add(level17);
        level17.scoreForStars[0] = 3250;
        level17.scoreForStars[1] = 3900;
        level17.scoreForStars[2] = 4600;

        // Level 18
        LevelInfo level18 = new LevelInfo("slug", "multieye", "tentacle");
        level18.boardPowers.Add(4, BoardPower.AttackAll);
        world1.levels.Add(level18);
        level18.scoreForStars[0] = 2800;
        level18.scoreForStars[1] = 3200;
        level18.scoreForStars[2] = 3700;

        // Level 19
        LevelInfo level19 = new LevelInfo("octopus", "spikeyshell", "lightningbolt");
        world1.levels.Add(level19);
        level19.scoreForStars[0] = 2300;
        level19.scoreForStars[1] = 2700;
        level19.scoreForStars[2] = 3100;

        // Level 20
        LevelInfo level20 = new LevelInfo("octopus", "octopus");
        level20.boardPowers.Add(4, BoardPower.DoubleWord);
        level20.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level20);
        level20.scoreForStars[0] = 3000;
        level20.scoreForStars[1] = 4000;
        level20.scoreForStars[2] = 5000;

        // Level 21
        LevelInfo level21 = new LevelInfo("blob", "superoctopus", "tentacle");
        level21.boardPowers.Add(3, BoardPower.DoubleLetter);
        level21.boardPowers.Add(5, BoardPower.DoubleWord);
        level21.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level21);
        level21.scoreForStars[0] = 4000;
        level21.scoreForStars[1] = 5000;
        level21.scoreForStars[2] = 5500;

        // Level 22
        LevelInfo level22 = new LevelInfo("magicmirror", "magicmirror");
        level22.boardPowers.Add(4, BoardPower.DoubleLetter);
        level22.boardPowers.Add(5, BoardPower.DoubleLetter);
        level22.boardPowers.Add(6, BoardPower.DoubleLetter);
        world1.levels.Add(level22);
        level22.scoreForStars[0] = 2500;
        level22.scoreForStars[1] = 3000;
        level22.scoreForStars[2] = 3500;

        // Level 23
        LevelInfo level23 = new LevelInfo("pig", "healer");
        level23.boardPowers.Add(2, BoardPower.DoubleLetter);
        level23.boardPowers.Add(4, BoardPower.DoubleLetter);
        world1.levels.Add(level23);
        level23.scoreForStars[0] = 3500;
        level23.scoreForStars[1] = 4000;
        level23.scoreForStars[2] = 4500;

        // Level 24
        LevelInfo level24 = new LevelInfo("magicmirror", "healer", "magicmirror");
        level24.boardPowers.Add(1, BoardPower.DoubleLetter);
        level24.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level24);
        level24.scoreForStars[0] = 3600;
        level24.scoreForStars[1] = 4100;
        level24.scoreForStars[2] = 4700;

        // Level 25
        LevelInfo level25 = new LevelInfo("pig", "magicmirror", "blob");
        level25.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level25);
        level25.scoreForStars[0] = 2500;
        level25.scoreForStars[1] = 3000;
        level25.scoreForStars[2] = 3750;

        // Level 26
        LevelInfo level26 = new LevelInfo("magicmirror", "octopus", "magicmirror");
        level26.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level26);
        level26.scoreForStars[0] = 2500;
        level26.scoreForStars[1] = 3000;
        level26.scoreForStars[2] = 3300;

        // Level 27
        LevelInfo level27 = new LevelInfo("magicmirror", "healer", "tentacle");
        level27.boardPowers.Add(5, BoardPower.AttackAll);
        level27.boardPowers.Add(4, BoardPower.DoubleLetter);
        level27.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level27);
        level27.scoreForStars[0] = 2500;
        level27.scoreForStars[1] = 3000;
        level27.scoreForStars[2] = 3550;

        // Level 28
        LevelInfo level28 = new LevelInfo("clock");
        world1.levels.Add(level28);
        level28.scoreForStars[0] = 3000;
        level28.scoreForStars[1] = 4000;
        level28.scoreForStars[2] = 5000;

        // Level 29
        LevelInfo level29 = new LevelInfo("tentacle", "clock");
        level29.boardPowers.Add(3, BoardPower.DoubleLetter);
        level29.boardPowers.Add(4, BoardPower.DoubleLetter);
        world1.levels.Add(level29);
        level29.scoreForStars[0] = 3000;
        level29.scoreForStars[1] = 3350;
        level29.scoreForStars[2] = 4400;

        // Level 30
        LevelInfo level30 = new LevelInfo("frog", "frog", "frog");
        level30.boardPowers.Add(2, BoardPower.DoubleLetter);
        level30.boardPowers.Add(3, BoardPower.DoubleLetter);
        level30.boardPowers.Add(6, BoardPower.DoubleWord);
        world1.levels.Add(level30);
        level30.scoreForStars[0] = 3400;
        level30.scoreForStars[1] = 4100;
        level30.scoreForStars[2] = 4350;

        // Level 31
        LevelInfo level31 = new LevelInfo("clock", "magicmirror", "healer");
        level31.boardPowers.Add(4, BoardPower.DoubleLetter);
        level31.boardPowers.Add(5, BoardPower.DoubleLetter);
        world1.levels.Add(level31);
        level31.scoreForStars[0] = 3000;
        level31.scoreForStars[1] = 3400;
        level31.scoreForStars[2] = 3900;

        // Level 32
        LevelInfo level32 = new LevelInfo("pig", "pig", "pig");
        world1.levels.Add(level32);
        level32.scoreForStars[0] = 2500;
        level32.scoreForStars[1] = 3000;
        level32.scoreForStars[2] = 3550;

        // Level 33
        LevelInfo level33 = new LevelInfo("frog", "tentacle", "frog");
        level33.boardPowers.Add(3, BoardPower.DoubleLetter);
        world1.levels.Add(level33);
        level33.scoreForStars[0] = 2800;
        level33.scoreForStars[1] = 3200;
        level33.scoreForStars[2] = 3600;

        // Level 34
        LevelInfo level34 = new LevelInfo("magicmirror", "multieye", "clock");
        level34.boardPowers.Add(5, BoardPower.DoubleWord);
        level34.boardPowers.Add(7, BoardPower.AttackAll);
        world1.levels.Add(level34);
        level34.scoreForStars[0] = 2500;
        level34.scoreForStars[1] = 3100;
        level34.scoreForStars[2] = 3600;

        // Level 35
        LevelInfo level35 = new LevelInfo("clock", "frog", "pig");
        level35.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level35);
        level35.scoreForStars[0] = 2100;
        level35.scoreForStars[1] = 2600;
        level35.scoreForStars[2] = 3100;

        // Level 36
        LevelInfo level36 = new LevelInfo("wolf");
        level36.boardPowers.Add(2, BoardPower.DoubleLetter);
        world1.levels.Add(level36);
        level36.scoreForStars[0] = 3000;
        level36.scoreForStars[1] = 4000;
        level36.scoreForStars[2] = 4500;

        // Level 37
        LevelInfo level37 = new LevelInfo("wolf", "spikeyshell");
        level37.boardPowers.Add(1, BoardPower.DoubleLetter);
        level37.boardPowers.Add(5, BoardPower.DoubleWord);
        world1.levels.Add(level37);
        level37.scoreForStars[0] = 3500;
        level37.scoreForStars[1] = 4000;
        level37.scoreForStars[2] = 4500;

        // Level 38
        LevelInfo level38 = new LevelInfo("octopus", "clock", "slug");
        level38.boardPowers.Add(2, BoardPower.DoubleLetter);
        world1.levels.Add(level38);
        level38.scoreForStars[0] = 3000;
        level38.scoreForStars[1] = 3500;
        level38.scoreForStars[2] = 4000;

        // Level 39
        LevelInfo level39 = new LevelInfo("wolf", "wolf");
        level39.boardPowers.Add(0, BoardPower.DoubleLetter);
        level39.boardPowers.Add(5, BoardPower.DoubleWord);
        world1.levels.Add(level39);
        level39.scoreForStars[0] = 3200;
        level39.scoreForStars[1] = 3800;
        level39.scoreForStars[2] = 4300;

        // Level 40
        LevelInfo level40 = new LevelInfo("healer", "wolf", "healer");
        level40.boardPowers.Add(1, BoardPower.DoubleLetter);
        level40.boardPowers.Add(6, BoardPower.DoubleWord);
        world1.levels.Add(level40);
        level40.scoreForStars[0] = 3200;
        level40.scoreForStars[1] = 4000;
        level40.scoreForStars[2] = 5500;

        // Level 41
        LevelInfo level41 = new LevelInfo("pig", "wolf", "pig");
        level41.boardPowers.Add(1, BoardPower.DoubleLetter);
        level41.boardPowers.Add(5, BoardPower.DoubleLetter);
        level41.boardPowers.Add(6, BoardPower.DoubleWord);
        world1.levels.Add(level41);
        level41.scoreForStars[0] = 2500;
        level41.scoreForStars[1] = 3000;
        level41.scoreForStars[2] = 3500;

        // Level 42
        LevelInfo level42 = new LevelInfo("ghost", "ghost");
        world1.levels.Add(level42);
        level42.scoreForStars[0] = 3000;
        level42.scoreForStars[1] = 3500;
        level42.scoreForStars[2] = 4200;

        // Level 43
        LevelInfo level43 = new LevelInfo("ghost", "clock", "ghost_green");
        level43.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level43);
        level43.scoreForStars[0] = 2200;
        level43.scoreForStars[1] = 2800;
        level43.scoreForStars[2] = 3100;

        // Level 44
        LevelInfo level44 = new LevelInfo("bat", "bat");
        world1.levels.Add(level44);
        level44.scoreForStars[0] = 2500;
        level44.scoreForStars[1] = 2950;
        level44.scoreForStars[2] = 3300;

        // Level 45
        LevelInfo level45 = new LevelInfo("bat", "ghost", "frog");
        level45.boardPowers.Add(0, BoardPower.DoubleLetter);
        level45.boardPowers.Add(4, BoardPower.DoubleLetter);
        world1.levels.Add(level45);
        level45.scoreForStars[0] = 3000;
        level45.scoreForStars[1] = 4000;
        level45.scoreForStars[2] = 5000;

        // Level 46
        LevelInfo level46 = new LevelInfo("grimreaper");
        world1.levels.Add(level46);
        level46.scoreForStars[0] = 3000;
        level46.scoreForStars[1] = 4000;
        level46.scoreForStars[2] = 5000;

        // Level 47
        LevelInfo level47 = new LevelInfo("clock", "grimreaper");
        level47.boardPowers.Add(5, BoardPower.DoubleLetter);
        level47.boardPowers.Add(3, BoardPower.DoubleLetter);
        world1.levels.Add(level47);
        level47.scoreForStars[0] = 3000;
        level47.scoreForStars[1] = 3500;
        level47.scoreForStars[2] = 4000;

        // Level 48
        LevelInfo level48 = new LevelInfo("bat", "ghost", "healer");
        level48.boardPowers.Add(1, BoardPower.DoubleLetter);
        world1.levels.Add(level48);
        level48.scoreForStars[0] = 3000;
        level48.scoreForStars[1] = 4000;
        level48.scoreForStars[2] = 5000;

        // Level 49
        LevelInfo level49 = new LevelInfo("wolf", "grimreaper", "ghost_red");
        level49.boardPowers.Add(6, BoardPower.AttackAll);
        level49.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level49);
        level49.scoreForStars[0] = 2900;
        level49.scoreForStars[1] = 3300;
        level49.scoreForStars[2] = 3700;

        // Level 50
        LevelInfo level50 = new LevelInfo("multieye", "ghost", "pig");
        level50.boardPowers.Add(2, BoardPower.DoubleLetter);
        level50.boardPowers.Add(3, BoardPower.DoubleLetter);
        world1.levels.Add(level50);
        level50.scoreForStars[0] = 3300;
        level50.scoreForStars[1] = 3800;
        level50.scoreForStars[2] = 4350;

        // Level 51
        LevelInfo level51 = new LevelInfo("vampire");
        level51.boardPowers.Add(1, BoardPower.DoubleLetter);
        world1.levels.Add(level51);
        level51.scoreForStars[0] = 3150;
        level51.scoreForStars[1] = 3400;
        level51.scoreForStars[2] = 3700;

        // Level 52
        LevelInfo level52 = new LevelInfo("grimreaper", "clock", "grimreaper");
        level52.boardPowers.Add(5, BoardPower.AttackAll);
        level52.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level52);
        level52.scoreForStars[0] = 3000;
        level52.scoreForStars[1] = 4000;
        level52.scoreForStars[2] = 5500;

        // Level 53
        LevelInfo level53 = new LevelInfo("vampire", "vampire");
        level53.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level53);
        level53.scoreForStars[0] = 3200;
        level53.scoreForStars[1] = 3700;
        level53.scoreForStars[2] = 4300;

        // Level 54
        LevelInfo level54 = new LevelInfo("wolf", "ghost", "healer");
        level54.boardPowers.Add(1, BoardPower.DoubleLetter);
        level54.boardPowers.Add(3, BoardPower.DoubleLetter);
        level54.boardPowers.Add(5, BoardPower.DoubleLetter);
        world1.levels.Add(level54);
        level54.scoreForStars[0] = 2500;
        level54.scoreForStars[1] = 3000;
        level54.scoreForStars[2] = 3400;

        // Level 55
        LevelInfo level55 = new LevelInfo("ghost", "ghost_red", "ghost_green");
        level55.boardPowers.Add(7, BoardPower.DoubleWord);
        level55.boardPowers.Add(2, BoardPower.DoubleLetter);
        level55.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level55);
        level55.scoreForStars[0] = 2850;
        level55.scoreForStars[1] = 3350;
        level55.scoreForStars[2] = 3650;

        // Level 56
        LevelInfo level56 = new LevelInfo("ghost_queen");
        level56.boardPowers.Add(3, BoardPower.DoubleLetter);
        level56.boardPowers.Add(4, BoardPower.DoubleLetter);
        world1.levels.Add(level56);
        level56.scoreForStars[0] = 2850;
        level56.scoreForStars[1] = 3250;
        level56.scoreForStars[2] = 3550;

        // Level 57
        LevelInfo level57 = new LevelInfo("grimreaper", "superoctopus");
        level57.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level57);
        level57.scoreForStars[0] = 3000;
        level57.scoreForStars[1] = 4000;
        level57.scoreForStars[2] = 4900;

        // Level 58
        LevelInfo level58 = new LevelInfo("bat", "magicmirror", "slug");
        level58.boardPowers.Add(1, BoardPower.DoubleLetter);
        level58.boardPowers.Add(2, BoardPower.DoubleLetter);
        level58.boardPowers.Add(3, BoardPower.DoubleLetter);
        level58.boardPowers.Add(4, BoardPower.DoubleLetter);
        level58.boardPowers.Add(5, BoardPower.DoubleLetter);
        world1.levels.Add(level58);
        level58.scoreForStars[0] = 3500;
        level58.scoreForStars[1] = 4000;
        level58.scoreForStars[2] = 5100;

        // Level 59
        LevelInfo level59 = new LevelInfo("ghost_green", "ghost_green", "ghost_green");
        level59.boardPowers.Add(3, BoardPower.DoubleLetter);
        level59.boardPowers.Add(4, BoardPower.DoubleLetter);
        level59.boardPowers.Add(5, BoardPower.DoubleLetter);
        level59.boardPowers.Add(6, BoardPower.DoubleLetter);
        level59.boardPowers.Add(7, BoardPower.DoubleLetter);
        world1.levels.Add(level59);
        level59.scoreForStars[0] = 2850;
        level59.scoreForStars[1] = 3550;
        level59.scoreForStars[2] = 3800;

        // Level 60
        LevelInfo level60 = new LevelInfo("ghost_queen", "ghost_queen");
        level60.boardPowers.Add(5, BoardPower.DoubleWord);
        level60.boardPowers.Add(3, BoardPower.DoubleLetter);
        level60.boardPowers.Add(4, BoardPower.AttackAll);
        world1.levels.Add(level60);
        level60.scoreForStars[0] = 4000;
        level60.scoreForStars[1] = 5000;
        level60.scoreForStars[2] = 6500;
        
        LevelInfo level61 = new LevelInfo("grimreaper", "grimreaper", "grimreaper");
        level61.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level61);
        level61.scoreForStars[0] = 2700;
        level61.scoreForStars[1] = 3000;
        level61.scoreForStars[2] = 3500;

        // level 62
        LevelInfo level62 = new LevelInfo("notecard");
        level62.waves[0].enemies[0].customSetup.Add("immunity_letter", 'S');
        world1.levels.Add(level62);
        level62.scoreForStars[0] = 3200;
        level62.scoreForStars[1] = 3800;
        level62.scoreForStars[2] = 4200;

        // level 63
        LevelInfo level63 = new LevelInfo("postit_yellow", "postit_green");
        level63.boardPowers.Add(3, BoardPower.DoubleLetter);
        level63.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
        level63.waves[0].enemies[1].customSetup.Add("immunity_letter", 'T');
        world1.levels.Add(level63);
        level63.scoreForStars[0] = 2750;
        level63.scoreForStars[1] = 3500;
        level63.scoreForStars[2] = 4200;

        // level 64
        LevelInfo level64 = new LevelInfo("stapler", "stapler", "stapler");
        level64.boardPowers.Add(5, BoardPower.DoubleLetter);
        level64.boardPowers.Add(4, BoardPower.DoubleLetter);
        level64.boardPowers.Add(3, BoardPower.DoubleLetter);
        world1.levels.Add(level64);
        level64.scoreForStars[0] = 2700;
        level64.scoreForStars[1] = 3000;
        level64.scoreForStars[2] = 3600;

        // level 65
        LevelInfo level65 = new LevelInfo("stapler", "postit_yellow", "stapler");
        level65.waves[0].enemies[1].customSetup.Add("immunity_letter", 'N');
        level65.boardPowers.Add(6, BoardPower.DoubleWord);
        level65.boardPowers.Add(4, BoardPower.DoubleLetter);
        level65.boardPowers.Add(2, BoardPower.DoubleLetter);
        world1.levels.Add(level65);
        level65.scoreForStars[0] = 2800;
        level65.scoreForStars[1] = 3200;
        level65.scoreForStars[2] = 3900;

        // level 66
        LevelInfo level66 = new LevelInfo("postit_green", "multieye");
        level66.boardPowers.Add(4, BoardPower.DoubleWord);
        level66.waves[0].enemies[0].customSetup.Add("immunity_letter", 'A');
        world1.levels.Add(level66);
        level66.scoreForStars[0] = 3500;
        level66.scoreForStars[1] = 4000;
        level66.scoreForStars[2] = 4550;

        // level 67
        LevelInfo level67 = new LevelInfo("postit_yellow", "frog", "postit_green");
        level67.boardPowers.Add(4, BoardPower.AttackAll);
        level67.waves[0].enemies[0].customSetup.Add("immunity_letter", 'P');
        level67.waves[0].enemies[2].customSetup.Add("immunity_letter", 'L');
        world1.levels.Add(level67);
        level67.scoreForStars[0] = 2500;
        level67.scoreForStars[1] = 3175;
        level67.scoreForStars[2] = 3850;

        // level 68
        LevelInfo level68 = new LevelInfo("postit_yellow", "vampire", "blob");
        level68.waves[0].enemies[0].customSetup.Add("immunity_letter", 'V');
        level68.boardPowers.Add(3, BoardPower.DoubleWord);
        world1.levels.Add(level68);
        level68.scoreForStars[0] = 3500;
        level68.scoreForStars[1] = 4000;
        level68.scoreForStars[2] = 4800;

        // level 69
        LevelInfo level69 = new LevelInfo("clock", "ghost", "notecard");
        level69.waves[0].enemies[2].customSetup.Add("immunity_letter", 'G');
        level69.boardPowers.Add(0, BoardPower.DoubleLetter);
        level69.boardPowers.Add(2, BoardPower.DoubleLetter);
        level69.boardPowers.Add(4, BoardPower.DoubleLetter);
        level69.boardPowers.Add(6, BoardPower.DoubleWord);
        world1.levels.Add(level69);
        level69.scoreForStars[0] = 3500;
        level69.scoreForStars[1] = 4000;
        level69.scoreForStars[2] = 4400;

        // level 70
        LevelInfo level70 = new LevelInfo("wolf", "postit_green");
        level70.boardPowers.Add(0, BoardPower.TripleLetter);
        level70.waves[0].enemies[1].customSetup.Add("immunity_letter", 'W');
        world1.levels.Add(level70);
        level70.scoreForStars[0] = 2500;
        level70.scoreForStars[1] = 3000;
        level70.scoreForStars[2] = 3530;

        // level 71
        LevelInfo level71 = new LevelInfo("spikeyshell", "notecard", "healer");
        level71.waves[0].enemies[1].customSetup.Add("immunity_letter", 'H');
        level71.boardPowers.Add(1, BoardPower.TripleLetter);
        world1.levels.Add(level71);
        level71.scoreForStars[0] = 3550;
        level71.scoreForStars[1] = 4000;
        level71.scoreForStars[2] = 4600;

        // level 72
        LevelInfo level72 = new LevelInfo("rolodex");
        level72.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
        world1.levels.Add(level72);
        level72.scoreForStars[0] = 2000;
        level72.scoreForStars[1] = 2500;
        level72.scoreForStars[2] = 3200;

        // level 73
        LevelInfo level73 = new LevelInfo("bat", "rolodex", "magicmirror");
        level73.waves[0].enemies[1].customSetup.Add("immunity_letter", 'D');
        level73.boardPowers.Add(5, BoardPower.TripleLetter);
        level73.boardPowers.Add(3, BoardPower.DoubleLetter);
        world1.levels.Add(level73);
        level73.scoreForStars[0] = 2500;
        level73.scoreForStars[1] = 3350;
        level73.scoreForStars[2] = 3900;

        // level 74
        LevelInfo level74 = new LevelInfo("postit_yellow", "rolodex", "postit_green");
        level74.waves[0].enemies[0].customSetup.Add("immunity_letter", 'H');
        level74.waves[0].enemies[1].customSetup.Add("immunity_letter", 'C');
        level74.waves[0].enemies[2].customSetup.Add("immunity_letter", 'S');
        level74.boardPowers.Add(5, BoardPower.DoubleWord);
        level74.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level74);
        level74.scoreForStars[0] = 3000;
        level74.scoreForStars[1] = 3500;
        level74.scoreForStars[2] = 4300;

        // level 75
        LevelInfo level75 = new LevelInfo("clock", "rolodex", "clock");
        level75.waves[0].enemies[1].customSetup.Add("immunity_letter", 'F');
        level75.boardPowers.Add(4, BoardPower.DoubleWord);
        level75.boardPowers.Add(6, BoardPower.AttackAll);
        world1.levels.Add(level75);
        level75.scoreForStars[0] = 3500;
        level75.scoreForStars[1] = 4500;
        level75.scoreForStars[2] = 5500;

        // level 76
        LevelInfo level76 = new LevelInfo("superblinker", "rolodex", "superblinker");
        level76.waves[0].enemies[1].customSetup.Add("immunity_letter", 'P');
        level76.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level76);
        level76.scoreForStars[0] = 3500;
        level76.scoreForStars[1] = 4200;
        level76.scoreForStars[2] = 5300;

        // level 77
        LevelInfo level77 = new LevelInfo("octopus", "notecard");
        level77.waves[0].enemies[1].customSetup.Add("immunity_letter", 'G');
        level77.boardPowers.Add(5, BoardPower.TripleLetter);
        level77.boardPowers.Add(6, BoardPower.TripleLetter);
        world1.levels.Add(level77);
        level77.scoreForStars[0] = 3200;
        level77.scoreForStars[1] = 4300;
        level77.scoreForStars[2] = 5300;

        LevelInfo level78 = new LevelInfo("ghost_queen", "postit_yellow");
        level78.waves[0].enemies[1].customSetup.Add("immunity_letter", 'M');
        level78.boardPowers.Add(1, BoardPower.DoubleLetter);
        level78.boardPowers.Add(3, BoardPower.TripleLetter);
        level78.boardPowers.Add(5, BoardPower.TripleLetter);
        level78.boardPowers.Add(7, BoardPower.TripleLetter);
        world1.levels.Add(level78);
        level78.scoreForStars[0] = 3000;
        level78.scoreForStars[1] = 4000;
        level78.scoreForStars[2] = 5000;

        // level 79
        LevelInfo level79 = new LevelInfo("clock", "stapler", "octopus");
        level79.boardPowers.Add(3, BoardPower.DoubleLetter);
        level79.boardPowers.Add(5, BoardPower.TripleLetter);
        world1.levels.Add(level79);
        level79.scoreForStars[0] = 2800;
        level79.scoreForStars[1] = 3300;
        level79.scoreForStars[2] = 3800;

        LevelInfo level80 = new LevelInfo("grimreaper", "rolodex", "postit_yellow");
        level80.waves[0].enemies[1].customSetup.Add("immunity_letter", 'W');
        level80.waves[0].enemies[2].customSetup.Add("immunity_letter", 'L');
        level80.boardPowers.Add(5, BoardPower.TripleLetter);
        level80.boardPowers.Add(6, BoardPower.TripleLetter);
        level80.boardPowers.Add(7, BoardPower.TripleLetter);
        world1.levels.Add(level80);
        level80.scoreForStars[0] = 2800;
        level80.scoreForStars[1] = 3000;
        level80.scoreForStars[2] = 3450;

        LevelInfo level81 = new LevelInfo("rolodex", "rolodex", "rolodex");
        level81.waves[0].enemies[0].customSetup.Add("immunity_letter", 'A');
        level81.waves[0].enemies[1].customSetup.Add("immunity_letter", 'B');
        level81.waves[0].enemies[2].customSetup.Add("immunity_letter", 'C');
        level81.boardPowers.Add(4, BoardPower.DoubleWord);
        level81.boardPowers.Add(6, BoardPower.TripleLetter);
        level81.boardPowers.Add(7, BoardPower.TripleLetter);
        level81.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level81);
        level81.scoreForStars[0] = 3000;
        level81.scoreForStars[1] = 3500;
        level81.scoreForStars[2] = 4500;

        LevelInfo level82 = new LevelInfo("strongcupcake");
        level82.boardPowers.Add(0, BoardPower.TripleLetter);
        level82.boardPowers.Add(2, BoardPower.TripleLetter);
        world1.levels.Add(level82);
        level82.scoreForStars[0] = 3500;
        level82.scoreForStars[1] = 4500;
        level82.scoreForStars[2] = 5400;

        LevelInfo level83 = new LevelInfo("magicmirror", "strongcupcake", "healer");
        level83.boardPowers.Add(0, BoardPower.TripleLetter);
        world1.levels.Add(level83);
        level83.scoreForStars[0] = 3000;
        level83.scoreForStars[1] = 3575;
        level83.scoreForStars[2] = 4200;

        LevelInfo level84 = new LevelInfo("smartcupcake", "smartcupcake");
        level84.boardPowers.Add(4, BoardPower.TripleLetter);
        level84.boardPowers.Add(5, BoardPower.DoubleLetter);
        world1.levels.Add(level84);
        level84.scoreForStars[0] = 3700;
        level84.scoreForStars[1] = 4250;
        level84.scoreForStars[2] = 4800;

        LevelInfo level85 = new LevelInfo("jiggler", "healer");
        level85.boardPowers.Add(4, BoardPower.DoubleLetter);
        level85.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level85);
        level85.scoreForStars[0] = 3700;
        level85.scoreForStars[1] = 4200;
        level85.scoreForStars[2] = 4600;

        LevelInfo level86 = new LevelInfo("slug", "jiggler", "slug");
        world1.levels.Add(level86);
        level86.scoreForStars[0] = 3300;
        level86.scoreForStars[1] = 3500;
        level86.scoreForStars[2] = 3700;

        LevelInfo level87 = new LevelInfo("smartcupcake", "strongcupcake");
        level87.boardPowers.Add(4, BoardPower.TripleLetter);
        level87.boardPowers.Add(5, BoardPower.DoubleLetter);
        level87.boardPowers.Add(6, BoardPower.DoubleLetter);
        level87.boardPowers.Add(7, BoardPower.AttackAll);
        world1.levels.Add(level87);
        level87.scoreForStars[0] = 4000;
        level87.scoreForStars[1] = 4600;
        level87.scoreForStars[2] = 5250;

        LevelInfo level88 = new LevelInfo("ghost", "jiggler", "healer");
        level88.boardPowers.Add(5, BoardPower.DoubleWord);
        world1.levels.Add(level88);
        level88.scoreForStars[0] = 3000;
        level88.scoreForStars[1] = 3900;
        level88.scoreForStars[2] = 4300;

        LevelInfo level89 = new LevelInfo("jiggler", "grimreaper");
        level89.boardPowers.Add(2, BoardPower.DoubleLetter);
        level89.boardPowers.Add(5, BoardPower.DoubleLetter);
        world1.levels.Add(level89);
        level89.scoreForStars[0] = 3400;
        level89.scoreForStars[1] = 3900;
        level89.scoreForStars[2] = 4500;

        LevelInfo level90 = new LevelInfo("clock", "strongcupcake", "grimreaper");
        level90.boardPowers.Add(1, BoardPower.TripleLetter);
        world1.levels.Add(level90);
        level90.scoreForStars[0] = 3200;
        level90.scoreForStars[1] = 3800;
        level90.scoreForStars[2] = 4200;

        LevelInfo level91 = new LevelInfo("smartcupcake", "vampire");
        level91.boardPowers.Add(1, BoardPower.TripleLetter);
        level91.boardPowers.Add(3, BoardPower.TripleLetter);
        level91.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level91);
        level91.scoreForStars[0] = 3500;
        level91.scoreForStars[1] = 4000;
        level91.scoreForStars[2] = 4350;

        LevelInfo level92 = new LevelInfo("clock", "clock", "clock");
        level92.boardPowers.Add(5, BoardPower.DoubleLetter);
        level92.boardPowers.Add(6, BoardPower.TripleLetter);
        level92.boardPowers.Add(7, BoardPower.AttackAll);
        world1.levels.Add(level92);
        level92.scoreForStars[0] = 2500;
        level92.scoreForStars[1] = 3000;
        level92.scoreForStars[2] = 3200;

        LevelInfo level93 = new LevelInfo("jiggler", "jiggler", "jiggler");
        level93.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level93);
        level93.scoreForStars[0] = 2500;
        level93.scoreForStars[1] = 3000;
        level93.scoreForStars[2] = 3200;

        LevelInfo level94 = new LevelInfo("baker");
        level94.boardPowers.Add(2, BoardPower.TripleLetter);
        world1.levels.Add(level94);
        level94.scoreForStars[0] = 3700;
        level94.scoreForStars[1] = 4500;
        level94.scoreForStars[2] = 4800;

        LevelInfo level95 = new LevelInfo("baker", "healer");
        level95.boardPowers.Add(3, BoardPower.DoubleLetter);
        level95.boardPowers.Add(0, BoardPower.TripleLetter);
        level95.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level95);
        level95.scoreForStars[0] = 3500;
        level95.scoreForStars[1] = 4000;
        level95.scoreForStars[2] = 4500;

        LevelInfo level96 = new LevelInfo("slug", "baker", "slug");
        level96.boardPowers.Add(3, BoardPower.TripleLetter);
        level96.boardPowers.Add(4, BoardPower.AttackAll);
        level96.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level96);
        level96.scoreForStars[0] = 3000;
        level96.scoreForStars[1] = 3500;
        level96.scoreForStars[2] = 4300;

        LevelInfo level97 = new LevelInfo("rolodex", "baker");
        level97.boardPowers.Add(0, BoardPower.TripleLetter);
        level97.boardPowers.Add(5, BoardPower.DoubleWord);
        level97.waves[0].enemies[0].customSetup.Add("immunity_letter", 'N');
        world1.levels.Add(level97);
        level97.scoreForStars[0] = 3300;
        level97.scoreForStars[1] = 3700;
        level97.scoreForStars[2] = 4000;

        LevelInfo level98 = new LevelInfo("superoctopus", "jiggler");
        level98.boardPowers.Add(2, BoardPower.TripleLetter);
        level98.boardPowers.Add(4, BoardPower.DoubleLetter);
        level98.boardPowers.Add(5, BoardPower.TripleLetter);
        level98.boardPowers.Add(6, BoardPower.AttackAll);
        level98.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level98);
        level98.scoreForStars[0] = 3000;
        level98.scoreForStars[1] = 4000;
        level98.scoreForStars[2] = 5500;

        LevelInfo level99 = new LevelInfo("lightningbolt", "baker", "lightningbolt");
        level99.boardPowers.Add(2, BoardPower.TripleLetter);
        level99.boardPowers.Add(3, BoardPower.DoubleLetter);
        level99.boardPowers.Add(4, BoardPower.TripleLetter);
        level99.boardPowers.Add(5, BoardPower.AttackAll);
        level99.boardPowers.Add(6, BoardPower.DoubleWord);
        world1.levels.Add(level99);
        level99.scoreForStars[0] = 3600;
        level99.scoreForStars[1] = 4200;
        level99.scoreForStars[2] = 4800;

        LevelInfo level100 = new LevelInfo("lightningbolt", "lightningbolt", "jiggler");
        level100.boardPowers.Add(4, BoardPower.DoubleLetter);
        level100.boardPowers.Add(5, BoardPower.TripleLetter);
        level100.boardPowers.Add(6, BoardPower.AttackAll);
        level100.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level100);
        level100.scoreForStars[0] = 3000;
        level100.scoreForStars[1] = 4000;
        level100.scoreForStars[2] = 4500;

        LevelInfo level101 = new LevelInfo("baker", "grimreaper", "jiggler");
        level101.boardPowers.Add(2, BoardPower.TripleLetter);
        level101.boardPowers.Add(4, BoardPower.DoubleLetter);
        level101.boardPowers.Add(5, BoardPower.TripleLetter);
        level101.boardPowers.Add(6, BoardPower.AttackAll);
        level101.boardPowers.Add(7, BoardPower.DoubleWord);
        world1.levels.Add(level101);
        level101.scoreForStars[0] = 3000;
        level101.scoreForStars[1] = 3500;
        level101.scoreForStars[2] = 4150;

        LevelInfo level102 = new LevelInfo("superclock");
        level102.boardPowers.Add(4, BoardPower.TripleWord);
        world1.levels.Add(level102);
        level102.scoreForStars[0] = 3500;
        level102.scoreForStars[1] = 4700;
        level102.scoreForStars[2] = 5800;

        LevelInfo level103 = new LevelInfo("superclock", "supertentacle");
        level103.boardPowers.Add(0, BoardPower.DoubleLetter);
        level103.boardPowers.Add(5, BoardPower.TripleWord);
        world1.levels.Add(level103);
        level103.scoreForStars[0] = 3000;
        level103.scoreForStars[1] = 4000;
        level103.scoreForStars[2] = 4500;

        LevelInfo level104 = new LevelInfo("bat", "supertentacle", "superfairy");
        level104.boardPowers.Add(4, BoardPower.TripleLetter);
        level104.boardPowers.Add(2, BoardPower.DoubleLetter);
        level104.boardPowers.Add(5, BoardPower.AttackAll);
        world1.levels.Add(level104);
        level104.scoreForStars[0] = 3000;
        level104.scoreForStars[1] = 3500;
        level104.scoreForStars[2] = 4000;

        LevelInfo level105 = new LevelInfo("superclock", "superoctopus");
        level105.boardPowers.Add(1, BoardPower.DoubleLetter);
        level105.boardPowers.Add(2, BoardPower.DoubleLetter);
        world1.levels.Add(level105);
        level105.scoreForStars[0] = 3000;
        level105.scoreForStars[1] = 3600;
        level105.scoreForStars[2] = 4100;

        LevelInfo level106 = new LevelInfo("superblinker", "supertentacle");
        level106.boardPowers.Add(5, BoardPower.TripleWord);
        world1.levels.Add(level106);
        level106.scoreForStars[0] = 3500;
        level106.scoreForStars[1] = 4000;
        level106.scoreForStars[2] = 4430;

        LevelInfo level107 = new LevelInfo("superblinker", "vampire", "superfairy");
        level107.boardPowers.Add(0, BoardPower.DoubleLetter);
        level107.boardPowers.Add(4, BoardPower.AttackAll);
        level107.boardPowers.Add(7, BoardPower.TripleWord);
        world1.levels.Add(level107);
        level107.scoreForStars[0] = 3300;
        level107.scoreForStars[1] = 4000;
        level107.scoreForStars[2] = 4700;

        LevelInfo level108 = new LevelInfo("frog", "superoctopus", "pig");
        level108.boardPowers.Add(1, BoardPower.TripleLetter);
        world1.levels.Add(level108);
        level108.scoreForStars[0] = 3000;
        level108.scoreForStars[1] = 4000;
        level108.scoreForStars[2] = 4500;

        LevelInfo level109 = new LevelInfo("notecard", "superfairy", "superblinker");
        level109.waves[0].enemies[0].customSetup.Add("immunity_letter", 'N');
        level109.boardPowers.Add(5, BoardPower.AttackAll);
        level109.boardPowers.Add(4, BoardPower.DoubleWord);
        world1.levels.Add(level109);
        level109.scoreForStars[0] = 4000;
        level109.scoreForStars[1] = 5000;
        level109.scoreForStars[2] = 6000;

        LevelInfo level110 = new LevelInfo("superoctopus", "superclock", "superblinker");
        level110.boardPowers.Add(4, BoardPower.TripleWord);
        world1.levels.Add(level110);
        level110.scoreForStars[0] = 3000;
        level110.scoreForStars[1] = 4000;
        level110.scoreForStars[2] = 4500;

        LevelInfo level111 = new LevelInfo("superclock", "superclock");
        level111.boardPowers.Add(2, BoardPower.TripleLetter);
        level111.boardPowers.Add(3, BoardPower.TripleLetter);
        world1.levels.Add(level111);
        level111.scoreForStars[0] = 3000;
        level111.scoreForStars[1] = 4000;
        level111.scoreForStars[2] = 4500;

        LevelInfo level112 = new LevelInfo("jigpire");
        world1.levels.Add(level112);
        level112.boardPowers.Add(5, BoardPower.AttackAll);
        level112.scoreForStars[0] = 3000;
        level112.scoreForStars[1] = 4000;
        level112.scoreForStars[2] = 4600;

        LevelInfo level113 = new LevelInfo("ghost_queen", "jigpire", "blob");
        level113.boardPowers.Add(0, BoardPower.DoubleLetter);
        level113.boardPowers.Add(2, BoardPower.DoubleLetter);
        level113.boardPowers.Add(4, BoardPower.DoubleLetter);
        level113.boardPowers.Add(6, BoardPower.DoubleLetter);
        world1.levels.Add(level113);
        level113.scoreForStars[0] = 3000;
        level113.scoreForStars[1] = 4000;
        level113.scoreForStars[2] = 4500;

        LevelInfo level114 = new LevelInfo("vampire", "jigpire", "bat");
        level114.boardPowers.Add(0, BoardPower.DoubleLetter);
        level114.boardPowers.Add(4, BoardPower.AttackAll);
        world1.levels.Add(level114);
        level114.scoreForStars[0] = 3000;
        level114.scoreForStars[1] = 4000;
        level114.scoreForStars[2] = 4500;

        LevelInfo level115 = new LevelInfo("fastreaper");
        world1.levels.Add(level115);
        level115.scoreForStars[0] = 4500;
        level115.scoreForStars[1] = 4700;
        level115.scoreForStars[2] = 4900;

        LevelInfo level116 = new LevelInfo("superblinker", "fastreaper", "superoctopus");
        level116.boardPowers.Add(1, BoardPower.TripleLetter);
        world1.levels.Add(level116);
        level116.scoreForStars[0] = 3000;
        level116.scoreForStars[1] = 4000;
        level116.scoreForStars[2] = 4500;

        LevelInfo level117 = new LevelInfo("letterreaper");
        level117.waves[0].enemies[0].customSetup.Add("immunity_letter", 'T');
        world1.levels.Add(level117);
        level117.scoreForStars[0] = 4000;
        level117.scoreForStars[1] = 4500;
        level117.scoreForStars[2] = 4800;

        LevelInfo level118 = new LevelInfo("lightningbolt", "letterreaper", "jigpire");
        level118.boardPowers.Add(5, BoardPower.TripleWord);
        level118.waves[0].enemies[1].customSetup.Add("immunity_letter", 'P');
        world1.levels.Add(level118);
        level118.scoreForStars[0] = 3500;
        level118.scoreForStars[1] = 4000;
        level118.scoreForStars[2] = 4700;

        LevelInfo level119 = new LevelInfo("fastreaper", "superfairy", "letterreaper");
        level119.boardPowers.Add(3, BoardPower.TripleLetter);
        level119.boardPowers.Add(2, BoardPower.DoubleLetter);
        level119.boardPowers.Add(5, BoardPower.AttackAll);
        level119.boardPowers.Add(6, BoardPower.DoubleWord);
        level119.waves[0].enemies[2].customSetup.Add("immunity_letter", 'D');
        world1.levels.Add(level119);
        level119.scoreForStars[0] = 3000;
        level119.scoreForStars[1] = 4000;
        level119.scoreForStars[2] = 5000;

        LevelInfo level120 = new LevelInfo("letterreaper", "grimreaper", "fastreaper");
        level120.boardPowers.Add(7, BoardPower.DoubleWord);
        level120.boardPowers.Add(6, BoardPower.AttackAll);
        level120.boardPowers.Add(5, BoardPower.TripleLetter);
        level120.boardPowers.Add(4, BoardPower.DoubleLetter);
        level120.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
        world1.levels.Add(level120);
        level120.scoreForStars[0] = 4000;
        level120.scoreForStars[1] = 4500;
        level120.scoreForStars[2] = 4700;

        LevelInfo level121 = new LevelInfo("baker", "rolodex", "blob");
        level121.boardPowers.Add(7, BoardPower.TripleWord);
        level121.boardPowers.Add(5, BoardPower.AttackAll);
        level121.waves[0].enemies[1].customSetup.Add("immunity_letter", 'G');
        world1.levels.Add(level121);
        level121.scoreForStars[0] = 2700;
        level121.scoreForStars[1] = 3100;
        level121.scoreForStars[2] = 3600;
		
		m_bLoaded = true;
	}

	public static void Cleanup()
	{
		m_Worlds.Clear();
		m_bLoaded = false;
	}
	
	public static WorldInfo GetWorldInfo(int nIndex)
	{	
		if(nIndex >= 0 && m_Worlds.Count > nIndex)
			return m_Worlds[nIndex];
		return null;
	}
	
	public static int NumWorlds
	{
		get { return m_Worlds.Count; }
	}
	
	public static bool IsLoaded()
	{
		return m_bLoaded;
	}
}
