/// <summary>
/// One buff effect, plus the text shown for it. GetStringEffect picks a label from StringTable
/// according to effect_type and puts effect_value into it.
/// </summary>
public class BuffExElement {
	/// <summary>
	/// The values are implicit and run in order from None = 0 to BagAdd = 32. effect_type is read
	/// from data as a byte, so inserting or reordering a member would change which effect each
	/// stored code means.
	/// </summary>
	public enum BuffExEffectType : byte {
		None = 0,
		Str,
		Vit,
		Dex,
		Int,
		Men,
		Mhp,
		Msp,
		AtkMin,
		AtkMax,
		Def,
		Hit,
		MAtkMin,
		MAtkMax,
		MDef,
		Critical,
		Exp,
		JobExp,
		Drop,
		Str_Rate100,
		Vit_Rate100,
		Dex_Rate100,
		Int_Rate100,
		Men_Rate100,
		Mhp_Rate100,
		Msp_Rate100,
		Skill_PowerUp,
		Skill_CostSpCutDown,
		Skill_CooltimeCutDown,
		Skill_SpellSpeedUp,
		Skill_AtkSpeedUp,
		Script,
		BagAdd
	}
	public int id;
	public byte effect_type;
	public int effect_value;
	public int effect_time;
	public bool	effect_is_time_abs;
	public string effect_script;
	
	public BuffExElement() {
	}
	
	/// <summary>
	/// Builds a format string and fills {0} with effect_value. For example, Str with a value of 5
	/// gives the label followed by " +5", and Str_Rate100 with 10 gives " +10%".
	/// </summary>
	public string GetStringEffect() {
		string s;
		switch ((BuffExEffectType)effect_type) {
		case BuffExEffectType.Str:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI12)+" +{0}";
			break;
		case BuffExEffectType.Vit:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI14)+" +{0}";
			break;
		case BuffExEffectType.Dex:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI16)+" +{0}";
			break;
		case BuffExEffectType.Int:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI13)+" +{0}";
			break;
		case BuffExEffectType.Men:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI15)+" +{0}";
			break;
		case BuffExEffectType.Mhp:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI1)+" +{0}";
			break;
		case BuffExEffectType.Msp:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI2)+" +{0}";
			break;
		case BuffExEffectType.AtkMin:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI3)+" +{0}";
			break;
		case BuffExEffectType.AtkMax:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI4)+" +{0}";
			break;
		case BuffExEffectType.Def:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI19)+" +{0}";
			break;
		case BuffExEffectType.Hit:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI21)+" +{0}";
			break;
		case BuffExEffectType.MAtkMin:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI5)+" +{0}";
			break;
		case BuffExEffectType.MAtkMax:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI6)+" +{0}";
			break;
		case BuffExEffectType.MDef:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI20)+" +{0}";
			break;
		case BuffExEffectType.Critical:
			// This label is a fixed literal rather than a StringTable lookup.
			s = "Critical"+" +{0}";
			break;
		case BuffExEffectType.Exp:
			s = StringTable.GetStringTable (StringTable.TableData.MypageUI36)+" +{0}%";
			break;
		case BuffExEffectType.JobExp:
			s = StringTable.GetStringTable (StringTable.TableData.MypageUI37)+" +{0}%";
			break;
		case BuffExEffectType.Drop:
			// Drop and the Skill_* labels have no {0}, so string.Format leaves them as they are
			// and effect_value does not appear.
			s = StringTable.GetStringTable (StringTable.TableData.MypageUI15);
			break;
		case BuffExEffectType.Str_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI12)+" +{0}%";
			break;
		case BuffExEffectType.Vit_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI14)+" +{0}%";
			break;
		case BuffExEffectType.Dex_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI16)+" +{0}%";
			break;
		case BuffExEffectType.Int_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI13)+" +{0}%";
			break;
		case BuffExEffectType.Men_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusMainUI15)+" +{0}%";
			break;
		case BuffExEffectType.Mhp_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI1)+" +{0}%";
			break;
		case BuffExEffectType.Msp_Rate100:
			s = StringTable.GetStringTable (StringTable.TableData.StatusStrUI2)+" +{0}%";
			break;
		case BuffExEffectType.Script:
			// Script effects show no text. string.Format of an empty string returns empty.
			s = string.Empty;
			break;
        case BuffExEffectType.BagAdd:
            s = StringTable.GetStringTable(StringTable.TableData.MypageUI33)+" +{0}";
            break;
		case BuffExEffectType.Skill_PowerUp:
			s = StringTable.GetStringTable (StringTable.TableData.SkillBoostUI11);
			break;
		case BuffExEffectType.Skill_CostSpCutDown:
			s = StringTable.GetStringTable (StringTable.TableData.SkillBoostUI12);
			break;
		case BuffExEffectType.Skill_CooltimeCutDown:
			s = StringTable.GetStringTable (StringTable.TableData.SkillBoostUI13);
			break;
		case BuffExEffectType.Skill_SpellSpeedUp:
			s = StringTable.GetStringTable (StringTable.TableData.SkillBoostUI14);
			break;
		case BuffExEffectType.Skill_AtkSpeedUp:
			s = StringTable.GetStringTable (StringTable.TableData.SkillBoostUI15);
			break;
			
		// None and any code outside the enum return empty straight away, without formatting.
		default:
			return string.Empty;
		}
		return string.Format(s, effect_value);
	}
}
