using UnityEngine;
using System.Collections.Generic;

public class GameControl
    : MonoBehaviour
{
    public InterfaceControl gameInterface;	// l'interface du jeu
    public CharacterControl character;		// le personnage du joueur

    private GameObject touchPanel;			// un panel de boutons pour communiquer avec le jeu
    private GameObject bg;				// le background de la scene
    private float debutTime;			// variables relatives a la jauge de temps
    private float finalTime;
    private float deltaTime;
    private bool pause;					// a-t-il mis le jeu en pause?
    
    [Tooltip("Liste de BackGround a choisir de maniere aleatoire")]
    public List<GameObject> bgList = new List<GameObject>();	// une liste de background

    [Tooltip("Blocks a precharger")]
    public int maxBlock = 1;			// nombre de blocks a instancier a l'avance
    [Tooltip("Taille d'un block")]
    public float blockSize = 2f;		// taille d'un block pour les calculs de positionnement
    [Tooltip("Offset pour decaler les blocs")]
	public Vector2 offset;				// offset vertical pour la position des blocks (optionnel)
    [Tooltip("Jauge de temp maximum en secondes")]
    public float temps = 12;			// jauge de temps maximum
    [Tooltip("Jauge de temps effective en debut de partie")]
    public float tempsLeft = 6;			// jauge de temps disponible en debut de partie
    [Tooltip("Temps ajoute a chaque destruction de bloc")]
    public float addTime = 0.2f;		// temps ajoute a chaque bloc casse

    [Tooltip("Multiplicateur dimunuant la vitesse de chute")]
    public float fallBreakSpeed = 20f;	// suavisage du mouvement de descente des blocs

    [HideInInspector]
    public bool playing;						// le jeu a-t-il demarre?

    List<GameObject> instBlocks = new List<GameObject>();		// une liste des blocs actuellement instancies
    [HideInInspector]
    static public Enums.e_gameOver gameOver = Enums.e_gameOver.NONE;		// context de fin de partie

    void Start()
    {
        touchPanel = gameObject.transform.FindChild("TouchPanel").gameObject;
    }

    void OnDestroy()
    {
        Stop();
    }

    void Update ()
    {
        // The condition reduces to deltaTime > 0, so the round runs only while time remains; the
        // else branch ends it once the gauge reaches zero.
        if (gameInterface.firstTouch && !pause && playing && temps > (temps - deltaTime))
        {
            if (!character.IsInited())
                character.ActiveTrail();
            UpdateTime();
            addBlocks();
        }
        else if (temps <= (temps - deltaTime) && playing)
        {
            deltaTime = 0;
            playing = false;
            gameOver = Enums.e_gameOver.TIME_UP;
            GetComponent<SoundEffect>().PlaySoundEffects(Enums.e_soundCategory.GAMEOVER);
        }

        if (!playing && character.IsInited())
            character.StopTrail();

        // Taps are blocked while the fury bonus is active.
        if (character.furyBonus == true)
            touchPanel.SetActive(false);
        else
            touchPanel.SetActive(true);

        UpdatePosBlocks();
    }

	// Chargement de la scene
    public void LoadGame()
    {
        // Runs before bg is reassigned, so the previous background and blocks are destroyed.
        Stop();	// nettoyage des ressources en scene
		GetComponent<BlockManager>().reload=true;	// reload des blocks
        bg = GetRandomBG();	// chargement aleatoire d'un background
        gameOver = Enums.e_gameOver.NONE;			// reset du gameOver
        addBlocks();	// ajout des nouveaux blocks

        SetLocation locate = GetComponentInChildren<SetLocation>();	// creations des nouvelles parametres de depart
        locate.ScreenPos = Enums.e_pos.LEFT;
        character.character.SetActive(true);						// activation du personnage
        character.ChangeLocation(locate);							// placement dans sa position de debut (gauche)

        playing = false;						// pas de jeu en cours
        deltaTime = tempsLeft;					// reload de la jauge de temps
        gameInterface.firstTouch = false;		// reset du premier clic
        InterfaceControl.blockScore = 0;
        // With deltaTime 6 and temps 12, the gauge shows 50.
        gameInterface.timePourcent = deltaTime * 100 / temps;	// actualisation de l'interface
    }

    // reset apres le bonus fury
    public void ResetAfterFury()
    {
        while (instBlocks.Count > 0)
        {
            Destroy(instBlocks[0]);
            instBlocks.RemoveAt(0);
        }
        // The refilled stack is built with simpleOnly set after fury.
        addBlocks(true);
    }

    // methode de nettoyage de la scene
    public void Stop()
    {
        Destroy(bg);	// suppr du background
        while (instBlocks.Count > 0)
        {
            Destroy(instBlocks[0]);
            instBlocks.RemoveAt(0);
        }
    }

    // mise a jour de la jauge de temps
    void UpdateTime()
    {
        finalTime = Time.time;										// relevé de temps actuel
        // Remaining time is temps minus the time since debutTime. With temps 12, a first touch at
        // 10 s with deltaTime 6 sets debutTime to 4, so at 11 s deltaTime is 12 - (11 - 4) = 5.
        deltaTime = (temps - (finalTime - debutTime));				// calcul du temps passe relativement au temps de demarrage
        // Adding time pushes debutTime forward, so capping it at the current time keeps later
        // gauge values at or below temps.
        if (debutTime > finalTime)
            debutTime = finalTime;
			
        gameInterface.timePourcent = deltaTime * 100 / temps;		// actualisation jauge temps interface
    }

    // actualisation de position des blocs
    void UpdatePosBlocks()
    {
        int i;

        for (i = 0; i < instBlocks.Count; i++)
        {
                // Index 0 is the lowest block. Once it is removed, each target drops by blockSize
                // and the Lerp eases the fall.
                Vector3 posBlock= new Vector3(offset.x, i * blockSize + 1f + offset.y, instBlocks[i].transform.position.z);
                instBlocks[i].transform.position = Vector3.Lerp(instBlocks[i].transform.position, posBlock, Time.deltaTime * fallBreakSpeed);
        }
    }
	
	// gestion du toucher
    public void IsTouched(SetLocation locate)
    {
        // Taken before Touched so the difference afterwards is the number of blocks this touch
        // broke.
        int blockCount = instBlocks.Count;											// vérifier le nombre de blockes cassé dans ce cycle
        // Taps on interface buttons are not counted as strikes.
        if (playing && !pause && !InterfaceControl.HitButton())			// verif jeu en cours? pause? bouton pressé?
        {
            if (!gameInterface.firstTouch)
            {
                // The clock starts only on the first touch, and it starts from the gauge's current
                // value, so waiting before that costs no time.
                debutTime = Time.time - (temps - deltaTime);		// demarage du temps au premier toucher
                gameInterface.firstTouch = true;
            }
            character.ChangeLocation (locate, true);	//changement de position perso
            Touched(locate.ScreenPos);					// declenchement d'un toucher
            // Rechecked because Touched can end the round through CheckIfAlive.
            if (playing)
            {
                character.StrikeAnimation();			// animation perso si jeu tjs en cours
                character.PlaySoundEffects(Enums.e_soundCategory.IMPACT);
                character.EmitParticle(locate.ScreenPos);
                if (blockCount > instBlocks.Count)
                {
                    // Adds addTime seconds to the gauge once per touch, while the score counts
                    // every broken block.
                    debutTime += addTime;
                    InterfaceControl.blockScore += (blockCount - instBlocks.Count);
                }
            }
            else
            {
                GetComponent<EmitParticles>().EmitEffect(locate.ScreenPos, Enums.e_soundCategory.GAMEOVER);
                GetComponent<BurstEffect>().EmitEffect(locate.ScreenPos, Enums.e_soundCategory.GAMEOVER);
            }
        }
    }

    // pause en cours de jeu
    public void Pause()
    {
        if (!pause)
        {
            pause = true;
            touchPanel.SetActive(false);
        }
        else
        {
            pause = false;
            finalTime = Time.time;	// prise de temps
            // Rebuilds debutTime so the next UpdateTime yields the deltaTime held at pause. With
            // temps 12 and deltaTime 5, resuming at 30 s gives debutTime 23, and 12 - (30 - 23) =
            // 5.
            debutTime = finalTime - (temps - deltaTime);	// compensation de temps pause pour retour dans jeu
            touchPanel.SetActive(true);
        }
    }

    // choix aleatoire d'un BG
    GameObject GetRandomBG()
    {
        // The int overload excludes the upper bound. bgList must hold at least one entry.
        int rng = Random.Range(0, bgList.Count);
        return (GameObject)Instantiate(bgList[rng], bgList[rng].transform.position, bgList[rng].transform.rotation);
    }

    // methode d'instanciation de blocks
    public void addBlocks(bool simpleOnly=false)
    {
        while (instBlocks.Count < maxBlock)
        {
            instBlocks.Add(BlockManager.getNextBloc(simpleOnly));
            // Uses the count after adding, which places a new block one slot above its target so
            // it slides down. With blockSize 2 and offset.y 0, the third block spawns at y 7 and
            // settles at 5.
            Vector3 posBlock= new Vector3(offset.x,  instBlocks.Count * blockSize + 1f +offset.y, instBlocks[instBlocks.Count - 1].transform.position.z);
            instBlocks[instBlocks.Count - 1].transform.position = posBlock;
        }
    }

    // gestion du toucher en cours de jeu
    public void Touched(Enums.e_pos direction)
    {
        // CheckIfAlive and CheckIfBonus read instBlocks[0], so an empty stack must return first.
        if (instBlocks.Count == 0)
            return;
        CheckIfAlive();	// verif mort du joueur
        if (playing)
        {
            CheckIfBonus();	// verif bonus
            BlockState bs = instBlocks[0].GetComponent<BlockState>();	// etat du bloc courant

            bs.pdv -= 1;	// perte d'un point de vie
            BlockManager.ShowSplash(direction);		// affichage du shockwave au niveau de la collision droite/gauche
            BlockManager.PlaySoundEffects(Enums.e_soundCategory.EXPLOSION);	// son d'explosion
            // A block breaks only when its points reach exactly zero, at one point per touch.
            if (bs.pdv == 0)
            {
                Destroy(instBlocks[0]);	// destruction du bloc
                BlockManager.BlockParticle(direction);	// particules du bloc
                InterfaceControl.BrokenBlock();			// actualisation de l'interface pour le temps restant de jeu
                instBlocks.RemoveAt(0);				// retrait du bloc de la liste
            }
            CheckIfBonus();	// seconde verif bonus
            CheckIfAlive();	// seconde verif mort
        }
    }

    // verification du bonus sur le bloc courant (appelée 2 fois pour eviter problemes de timing)
    void CheckIfBonus()
    {
        if (instBlocks[0].GetComponent<BlockState>().inst != null && instBlocks[0].GetComponent<BlockState>().bonusFaceRight == character.faceRight)
        {
            instBlocks[0].GetComponent<BlockState>().ActionBonus(character);	// action du bonus
        }
    }

    // verification de la mort du joueur
    void CheckIfAlive()
    {
		// si le bloc est dangereux du cote du personnage
        if (instBlocks[0].GetComponent<BlockState>().isDanger && !character.furyBonus
            && instBlocks[0].GetComponent<BlockState>().faceRight == character.faceRight)
        {
            playing = false;
            gameOver = Enums.e_gameOver.DEAD;	// point d'action gameOver
            GetComponent<SoundEffect>().PlaySoundEffects(Enums.e_soundCategory.GAMEOVER);	// son de fin de partie
            character.character.SetActive(false);	// desactivation du personnage
            foreach (Animator anim in instBlocks[0].GetComponentsInChildren<Animator>())	// animation de mort du bloc
            {
                // Animators are matched by child object name.
                if (anim.name == "SideMouth")
                {
                    anim.SetTrigger("Death");
                }
                else if (anim.name == "SideTongue")
                {
                    anim.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Hide()
    {
        for (int i = 0; i < instBlocks.Count; i++)
            instBlocks[i].SetActive(false);
        // bg is set by LoadGame, which must run before Hide or Show.
        bg.SetActive(false);
    }

    public void Show()
    {
        for (int i = 0; i < instBlocks.Count; i++)
            instBlocks[i].SetActive(true);
        bg.SetActive(true);
    }
}
