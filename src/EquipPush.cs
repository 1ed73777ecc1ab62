/*
 * Base panel for trying out a piece of equipment: it fills a list of property rows and shows a 3D
 * preview under a render camera, then closes by popping the current border. LoadEquipInfo fetches
 * the recommended equipment for a type, rebuilds the rows under the palProp child and calls
 * SetErulerObj, which hides the previous preview and picks the bow, arrow or gear object under
 * rtCamera. Subclasses hook in through the virtual CheckPush, PushEquip, LoadButton and
 * SetErulerObj. ClickBtnClose acts once per instance, reporting the exit before closing.
 */
using UnityEngine;
using UnityEngine.UI;

//装备试用界面基类
public class EquipPush : MonoBehaviour
{
    public GameObject palPropItem;      //Prop条目的载体
    public GameObject rtCamera;         //展示装备摄像机
    public GameObject palMask;          //开始试用后遮罩
    public Canvas cvsUI;				//UI-Canvas

	protected EquipType equipType;                             //试用装备的类型
    protected GameObject erulerObj;                            //试用物体
    protected EquipData equipData;                             //试用数据
    protected GameObject callBackLayer;              //回调弹出的父界面
    protected LayerIndex layerIndex;                   //回调父界面aLayer的下标
    protected GameObject callBackBorder;             //回调的Border，如保持在PopBorder中就忽视
	bool isClose = false;							   //点击close,防止快速点击关闭两次

    //供EquipDataManager调用的才适用界面(需要处理动画的，目前只有EquipPushGo,其他装备直接调用PushEquip)
    public virtual bool CheckPush()
    {
        return true;
    }

    //设置回调的父界面
    public void SetCallBackLayer(GameObject layer, LayerIndex  layerIdx)
    {
        // Kept in protected fields so subclasses can reach the parent layer and its index.
        callBackLayer = layer;
        layerIndex = layerIdx;
    }
    
    //试用界面中装备摄像机的展示物体，特殊装备可以重载
    protected virtual void PushEquip(EquipType type)
    {
    }

    ////创建PropItem条目
    protected void LoadEquipInfo(EquipType equipType)
    {
        // Sets the equipData field, which ClickBtnClose also reads for its tracking id, so this
        // must run before the close button is used.
        equipData = EquipDataManager.GetRecommendEquip(equipType);
        string equipIcon = "ArcherySprite/EquipShop/";
        equipIcon += equipData.itemPath;

        // palProp is found by name under this panel rather than through a field; its old rows are
        // destroyed at the end of the frame.
        GameObject palProp = transform.Find("palProp").gameObject;  //楼层
        for (int i = 0; i < palProp.transform.childCount; ++i)
        {
            Destroy(palProp.transform.GetChild(i).gameObject);
        }


        //装备的属性数组
        for (int i = 0; i < equipData.levelDataList.Count; ++i)
        {
            int propType = equipData.levelDataList[i].propType;
            GameObject propItem = Instantiate(palPropItem);
            propItem.transform.SetParent(palProp.transform, false);
            PropTypeData typeData = EquipDataManager.GetPropTypeData(propType);
            Text txtName = propItem.transform.Find("txtPropItem").GetComponent<Text>();
            txtName.text = typeData.name;
            float value = EquipDataManager.GetEquipPropData(equipData, (PropType)propType);
            Slider sliPercent = propItem.transform.Find("sldPropItem").GetComponent<Slider>();
            // Fill is this equipment's level for the property over the number of levels defined
            // for that property type, e.g. level 3 of 5 gives 0.6; the float cast keeps this from
            // being integer division, which would give 0.
            sliPercent.value = (float)equipData.levelDataList[i].level / typeData.levelDataList.Count;
            Text txtPercent = propItem.transform.Find("txtPercent").GetComponent<Text>();
            txtPercent.text = EquipDataManager.GetPropDataDesc((PropType)propType, value);
        }
        //检查RTCamera下的装备物体
        SetErulerObj(equipType);
    }

    //加载按钮
    protected virtual void LoadButton()
    {
    }

    //设置展示装备
    protected virtual void SetErulerObj(EquipType equipType, bool isDestroy = true)
    {
        //如果已经展示了装备，就删除装备并设为false
        if (erulerObj)
        {
            // Hidden first so that switching between types leaves only the newly chosen preview
            // active.
            erulerObj.SetActive(false);
            if (isDestroy && erulerObj.name != "ErulerGlave")
            {
                // Old models under Animater are destroyed so that repeated previews don't stack
                // models. Passing isDestroy false keeps them, and the gear preview's skinned mesh
                // is never a spawned model.
                GameObject moving = erulerObj.transform.Find("Animater").gameObject;
                for (int i = 0; i < moving.transform.childCount; ++i)
                {
                    Destroy(moving.transform.GetChild(i).gameObject);
                }
            }
        }

        // This local shadows the equipData field, which stays as LoadEquipInfo set it.
        EquipData equipData = EquipDataManager.GetRecommendEquip(equipType);
        
        // Bow and arrow take the same steps: find the fixed preview object under the camera, spawn
        // the model from the first file name under its Animater child at the origin, and scale it
        // uniformly by shopScale.
        if (equipType ==  EquipType.bow)
        {
            erulerObj = rtCamera.transform.Find("ErulerBow").gameObject;
            GameObject moving = erulerObj.transform.Find("Animater").gameObject;
            GameObject equip = ResourceManager.CreateEquip(equipData.fileName[0]);
            equip.transform.SetParent(moving.transform, false);
            equip.transform.localPosition = Vector3.zero;

            //缩放
            erulerObj.transform.localScale = new Vector3(equipData.shopScale, equipData.shopScale, equipData.shopScale);
        }
        else if (equipType == EquipType.arrow)
        {
            erulerObj = rtCamera.transform.Find("ErulerArrow").gameObject;
            GameObject moving = erulerObj.transform.Find("Animater").gameObject;
            GameObject equip = ResourceManager.CreateEquip(equipData.fileName[0]);
            equip.transform.SetParent(moving.transform, false);
            equip.transform.localPosition = Vector3.zero;

            //缩放
            erulerObj.transform.localScale = new Vector3(equipData.shopScale, equipData.shopScale, equipData.shopScale);
        }

        else if (equipType == EquipType.gear)
        {
            erulerObj = rtCamera.transform.Find("ErulerGlave").gameObject;
            for (int i = 0; i < equipData.fileName.Count; ++i)
            {
                // Each file name maps by position to a glove slot, Glaves1, Glaves2 and so on;
                // with two names and the second empty, Glaves1 gets its material and Glaves2 is
                // hidden.
                string gloveName = "Glaves" + (i + 1);
                GameObject glover = erulerObj.transform.Find("Animater").Find("wolfarms_skin_new").Find(gloveName).gameObject;
                if (equipData.fileName[i] == string.Empty)
                { 
                    glover.SetActive(false); 
                }
                else
                {
                    glover.SetActive(true);
                    string materialPath = "prefeb/game/character/Materials/" + equipData.fileName[i];
                    // The material is loaded from Resources by the file name, not spawned, which
                    // is why this preview has no models to destroy.
                    glover.GetComponent<SkinnedMeshRenderer>().material = Resources.Load(materialPath, typeof(Material)) as Material; 
                }
            }
        }

        // For any type other than bow, arrow or gear no new preview is chosen, so the previous one
        // is shown again.
        erulerObj.SetActive(true);
    }

    //点击关闭按钮后，弹出当前Border，返回道具商店界面
    public void CloseBorder()
    {
        {
            //隐藏parlcle，显示Border界面(TopUi除外)
            UIBaseManager.PopBorder();
            // palMask is optional; panels without one still close.
            if (palMask != null)
            {
                palMask.SetActive(false);
            }
            UIBaseManager.ShowParticles(true);
        }

    }

    //关闭按钮
    public void ClickBtnClose()
    {
		// The flag is set before any work and nothing here resets it, so every later click on this
		// instance is ignored.
		if (isClose) {
			return;
		}

		isClose = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		// Reports the exit with the equipment's tracking id taken from equipData.
		UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "exit", equipData.umengID, 0, 0);
        CloseBorder();
    }




}
