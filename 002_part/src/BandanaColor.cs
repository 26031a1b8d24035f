using UnityEngine;

public class BandanaColor : BanadanaAnimator {

    public GameObject bandanaPrefab;
	// Use this for initialization
	void Awake () {
        bandana = (GameObject)Instantiate(bandanaPrefab, transform.position, transform.rotation);
        bandana.transform.parent = this.transform;
        base.Awake();
	}



    void Start()
    {
        GetNinjaType();
    }

    internal void GetNinjaType()
    {
        NinjaType type = (transform.parent.parent).GetComponent<SpawnNinjaSpine>().ninjaType;
        switch (type)
        {
            case NinjaType.Basic:
                clipStart = "B";
                break;
            case NinjaType.Bomber:
                clipStart = "BO";
                break;
            case NinjaType.Katana:
                clipStart = "K";
                break;
            case NinjaType.Tessen:
                clipStart = "T";
                break;
            case NinjaType.Manriki:
                clipStart = "M";
                break;
            case NinjaType.Fukiya:
                clipStart = "F";
                break;
            case NinjaType.Shuriken:
                clipStart = "S";
                break;
            case NinjaType.Elite:
                clipStart = "E";
                break;
            case NinjaType.Thief:
                clipStart = "TH";
                break;
            case NinjaType.Enemy:
                int level = GameObject.FindGameObjectWithTag("Global Wrapper").GetComponent<Wrapper>().CurrentLevel;
                isEnemy = true;
                switch(level) {
                    case 0:
                        clipStart = "E_SU";
                        break;
                    case 1:
                        clipStart = "E_SP";
                        break;
                    case 2:
                        clipStart = "E_F";
                        break;
                    case 3:
                        clipStart = "E_W";
                        break;
                    default:
                        clipStart = "CHANGE";
                        break;
                }
                break;
        }
        PlayClips(animator, animator.CurrentClip);
    }
}
