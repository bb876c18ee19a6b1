/*
 * Replaces the scene's placeholder player with an instance of the selected character's model. It
 * copies over the player's control, collider and rigidbody components and moves the player's
 * attached effect objects onto the new model. Setup runs from Start, and again after every scene
 * load through the sceneLoaded handler added in OnEnable and removed in OnDisable. SetupCharacter
 * destroys the old object and keeps the new one in characterSceneObject, so a later call starts
 * from the already swapped player. When no saved key exists yet, it also saves that key and raises
 * UpdateCurrency with the starting currency.
 */
using UnityEngine;
using Alrenix.Module.Character;
using Alrenix.Framework.Events;
using Alrenix.Framework.Utility;
using UnityEngine.SceneManagement;

public class PlayerSetupManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so the last manager to wake up is the one other scripts
    /// reach.
    /// </summary>
    public static PlayerSetupManager _;

    GameObject characterSceneObject;
    CharacterItem currentCharacter;

    public int newCharacterStartCurrency = 75;
    /// <summary>
    /// Only whether this key exists in ES2 storage is checked; the false saved under it is never
    /// read back.
    /// </summary>
    private static string FirstTimePlayingKey = "FirstTimePlayingKey";
    private void Awake()
    {
        _ = this;
    }

    // Use this for initialization
    void Start()
    {
        // Reads PlayerController._, so the player's singleton must already be assigned when this
        // Start runs.
        characterSceneObject = PlayerController._.gameObject;
        if (CharacterSelect._ != null && CharacterSelect._.SelectedCharacter != null)
        {
            SetupCharacter();
        }


        if (!ES2.Exists(FirstTimePlayingKey))
        {
            FirstPlayerSetup();
        }

    }

    void FirstPlayerSetup()
    {
        ES2.Save(false, FirstTimePlayingKey);
        // Subscribers of UpdateCurrency get newCharacterStartCurrency (75 unless changed in the
        // inspector) as the event argument.
        SingletonClass<GameEventManager>.Instance.Notify("UpdateCurrency", new GameEventArgs(newCharacterStartCurrency));
    }

    void GetCharacterItem()
    {
        // With no selection, currentCharacter keeps its earlier value, so a previous choice stays
        // in use.
        if (CharacterSelect._ != null && CharacterSelect._.SelectedCharacter != null)
        {
            currentCharacter = CharacterSelect._.SelectedCharacter;
        }
    }
    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        characterSceneObject = PlayerController._.gameObject;
        SetupCharacter();
    }

    public void SetupCharacter()
    {
        GetCharacterItem();
        if (characterSceneObject == null)
        {
            characterSceneObject = PlayerController._.gameObject;
        }

        if (currentCharacter != null && characterSceneObject != null)
        {
            GameObject character = Instantiate(currentCharacter.Model);
            character.transform.position = characterSceneObject.transform.position;
            character.transform.rotation = characterSceneObject.transform.rotation;

            // CopyComponent copies only public fields found by reflection, so the collider and
            // rigidbody settings below are copied by hand.
            CopyComponent<PlayerController>(characterSceneObject.GetComponent<PlayerController>(), character);
            CopyComponent<BoxCollider>(characterSceneObject.GetComponent<BoxCollider>(), character);
            CopyComponent<Rigidbody>(characterSceneObject.GetComponent<Rigidbody>(), character);
            PlayerController oldPlayer = characterSceneObject.GetComponent<PlayerController>();
            PlayerController newPlayer = character.GetComponent<PlayerController>();
            newPlayer.GetComponent<BoxCollider>().size = oldPlayer.GetComponent<BoxCollider>().size;
            newPlayer.GetComponent<BoxCollider>().center = oldPlayer.GetComponent<BoxCollider>().center;
            newPlayer.GetComponent<BoxCollider>().isTrigger = oldPlayer.GetComponent<BoxCollider>().isTrigger;
            newPlayer.GetComponent<Rigidbody>().isKinematic = oldPlayer.GetComponent<Rigidbody>().isKinematic;
            newPlayer.GetComponent<Rigidbody>().useGravity = oldPlayer.GetComponent<Rigidbody>().useGravity;

            // These objects are moved under the new model before the Destroy below, so they are
            // not destroyed with the old object if they sit under it.
            oldPlayer.rocketObject.transform.parent = character.transform;
            newPlayer.rocketObject = oldPlayer.rocketObject;
            oldPlayer.balloonObject.transform.parent = character.transform;
            newPlayer.balloonObject = oldPlayer.balloonObject;
            newPlayer.jumpOnFireParticles = oldPlayer.jumpOnFireParticles;
            newPlayer.reviveParticles = oldPlayer.reviveParticles;
            oldPlayer.jumpOnFireParticles.gameObject.transform.parent = character.transform;
            oldPlayer.shadowProjector.gameObject.transform.parent = character.transform;
            newPlayer.shadowProjector = oldPlayer.shadowProjector;
            // Works through newPlayer because reviveParticles was just copied from oldPlayer.
            newPlayer.reviveParticles.transform.parent = character.transform;
            // These references must point at the new model, not at the old object that is about to
            // be destroyed.
            newPlayer.meshRenderer = newPlayer.GetComponentInChildren<SkinnedMeshRenderer>();
            newPlayer.player = character.transform;
            newPlayer.animator = character.GetComponent<Animator>();
            // Unity destroys the object at the end of the frame. From here on,
            // characterSceneObject refers to the new character.
            Destroy(characterSceneObject);
            characterSceneObject = character;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    /// <summary>
    /// Adds a component of original's runtime type to destination, which may be a subclass of T,
    /// and copies every public field value onto it. Properties and non-public fields are not
    /// copied. A null original fails on GetType.
    /// </summary>
    static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        // Copied fields can be restricted with BindingFlags
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }
}
