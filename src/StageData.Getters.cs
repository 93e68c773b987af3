/*
 * Loads one stage layout by number and answers questions about it. GetStageData points _data at
 * that stage's two-dimensional array, copies the grid into the caller's array and reports the
 * mode, the moves and a wall-like cell count, and every other method then reads the same _data. A
 * layout is a rectangle whose last two rows are not board cells: the first holds per-stage rules
 * such as moves, scores and targets, and the second holds per-column values read as colour slots,
 * gather goals, a case target and diamond flags. The counting methods scan the grid for particular
 * cell codes, some bounded by the layout's own size and some by GameEngine's row and colum.
 * GetStageData must run before the other getters, and each later call changes what they all see.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public partial class StageData
{
    /// <summary>
    /// 單例
    /// </summary>
    public static StageData GetInstance()
    {
        // Created on the first call and kept from then on. There is no locking, so the first call
        // should come from a single thread.
        if (null == _instance)
        {
            // The object is built on the first call, and every caller after that gets the same
            // one, so they all see whichever layout GetStageData loaded last.
            _instance = new StageData();
        }
        return _instance;
    }

    /// <summary>
    /// 根據關卡號讀取關卡資料
    /// </summary>
    /// <param name="stage">關卡號</param>
    /// <param name="targetData">獲取數據形參</param>
    /// <param name="stageMode">獲取關卡模式：0——步数过关；1——消除过关</param>
    /// <param name="moves">獲取步数形参</param>
    public int GetStageData(int stage, ref int[,] targetData, out int stageMode, out int moves)
    {
        // Cleared first so an unknown stage number leaves no earlier layout behind. Every getter
        // reads whatever _data holds after this call.
        _data = null;
        // Counts the wall-like cells met during the copy below and is incremented nowhere else, so
        // a grid with none of those codes returns 0.
        int retCount = 0;
        // Only 1 through 300 match a case. 0, negative numbers and larger numbers fall through
        // with _data still null.
        switch (stage)
        {
            // Stage n maps to the array named stage{n}Data, one case per number. To add a stage,
            // declare its array and add a matching case here. An array without a case is never
            // loaded, and a number without a case takes the unknown-stage branch below.
            case 1:
                // No shown method writes into _data, so loading the same stage again gives the
                // same layout each time.
                _data = stage1Data;
                break;
            case 2:
                _data = stage2Data;
                break;
            case 3:
                _data = stage3Data;
                break;
            case 4:
                _data = stage4Data;
                break;
            case 5:
                _data = stage5Data;
                break;
            case 6:
                _data = stage6Data;
                break;
            case 7:
                _data = stage7Data;
                break;
            case 8:
                _data = stage8Data;
                break;
            case 9:
                _data = stage9Data;
                break;
            case 10:
                _data = stage10Data;
                break;
            case 11:
                _data = stage11Data;
                break;
            case 12:
                _data = stage12Data;
                break;
            case 13:
                _data = stage13Data;
                break;
            case 14:
                _data = stage14Data;
                break;
            case 15:
                _data = stage15Data;
                break;
            case 16:
                _data = stage16Data;
                break;
            case 17:
                _data = stage17Data;
                break;
            case 18:
                _data = stage18Data;
                break;
            case 19:
                _data = stage19Data;
                break;
            case 20:
                _data = stage20Data;
                break;
            case 21:
                _data = stage21Data;
                break;
            case 22:
                _data = stage22Data;
                break;
            case 23:
                _data = stage23Data;
                break;
            case 24:
                _data = stage24Data;
                break;
            case 25:
                _data = stage25Data;
                break;
            case 26:
                _data = stage26Data;
                break;
            case 27:
                _data = stage27Data;
                break;
            case 28:
                _data = stage28Data;
                break;
            case 29:
                _data = stage29Data;
                break;
            case 30:
                _data = stage30Data;
                break;
            case 31:
                _data = stage31Data;
                break;
            case 32:
                _data = stage32Data;
                break;
            case 33:
                _data = stage33Data;
                break;
            case 34:
                _data = stage34Data;
                break;
            case 35:
                _data = stage35Data;
                break;
            case 36:
                _data = stage36Data;
                break;
            case 37:
                _data = stage37Data;
                break;
            case 38:
                _data = stage38Data;
                break;
            case 39:
                _data = stage39Data;
                break;
            case 40:
                _data = stage40Data;
                break;
            case 41:
                _data = stage41Data;
                break;
            case 42:
                _data = stage42Data;
                break;
            case 43:
                _data = stage43Data;
                break;
            case 44:
                _data = stage44Data;
                break;
            case 45:
                _data = stage45Data;
                break;
            case 46:
                _data = stage46Data;
                break;
            case 47:
                _data = stage47Data;
                break;
            case 48:
                _data = stage48Data;
                break;
            case 49:
                _data = stage49Data;
                break;
            case 50:
                _data = stage50Data;
                break;
            case 51:
                _data = stage51Data;
                break;
            case 52:
                _data = stage52Data;
                break;
            case 53:
                _data = stage53Data;
                break;
            case 54:
                _data = stage54Data;
                break;
            case 55:
                _data = stage55Data;
                break;
            case 56:
                _data = stage56Data;
                break;
            case 57:
                _data = stage57Data;
                break;
            case 58:
                _data = stage58Data;
                break;
            case 59:
                _data = stage59Data;
                break;
            case 60:
                _data = stage60Data;
                break;
            case 61:
                _data = stage61Data;
                break;
            case 62:
                _data = stage62Data;
                break;
            case 63:
                _data = stage63Data;
                break;
            case 64:
                _data = stage64Data;
                break;
            case 65:
                _data = stage65Data;
                break;
            case 66:
                _data = stage66Data;
                break;
            case 67:
                _data = stage67Data;
                break;
            case 68:
                _data = stage68Data;
                break;
            case 69:
                _data = stage69Data;
                break;
            case 70:
                _data = stage70Data;
                break;
            case 71:
                _data = stage71Data;
                break;
            case 72:
                _data = stage72Data;
                break;
            case 73:
                _data = stage73Data;
                break;
            case 74:
                _data = stage74Data;
                break;
            case 75:
                _data = stage75Data;
                break;
            case 76:
                _data = stage76Data;
                break;
            case 77:
                _data = stage77Data;
                break;
            case 78:
                _data = stage78Data;
                break;
            case 79:
                _data = stage79Data;
                break;
            case 80:
                _data = stage80Data;
                break;
            case 81:
                _data = stage81Data;
                break;
            case 82:
                _data = stage82Data;
                break;
            case 83:
                _data = stage83Data;
                break;
            case 84:
                _data = stage84Data;
                break;
            case 85:
                _data = stage85Data;
                break;
            case 86:
                _data = stage86Data;
                break;
            case 87:
                _data = stage87Data;
                break;
            case 88:
                _data = stage88Data;
                break;
            case 89:
                _data = stage89Data;
                break;
            case 90:
                _data = stage90Data;
                break;
            case 91:
                _data = stage91Data;
                break;
            case 92:
                _data = stage92Data;
                break;
            case 93:
                _data = stage93Data;
                break;
            case 94:
                _data = stage94Data;
                break;
            case 95:
                _data = stage95Data;
                break;
            case 96:
                _data = stage96Data;
                break;
            case 97:
                _data = stage97Data;
                break;
            case 98:
                _data = stage98Data;
                break;
            case 99:
                _data = stage99Data;
                break;
            case 100:
                _data = stage100Data;
                break;
            case 101:
                _data = stage101Data;
                break;
            case 102:
                _data = stage102Data;
                break;
            case 103:
                _data = stage103Data;
                break;
            case 104:
                _data = stage104Data;
                break;
            case 105:
                _data = stage105Data;
                break;
            case 106:
                _data = stage106Data;
                break;
            case 107:
                _data = stage107Data;
                break;
            case 108:
                _data = stage108Data;
                break;
            case 109:
                _data = stage109Data;
                break;
            case 110:
                _data = stage110Data;
                break;
            case 111:
                _data = stage111Data;
                break;
            case 112:
                _data = stage112Data;
                break;
            case 113:
                _data = stage113Data;
                break;
            case 114:
                _data = stage114Data;
                break;
            case 115:
                _data = stage115Data;
                break;
            case 116:
                _data = stage116Data;
                break;
            case 117:
                _data = stage117Data;
                break;
            case 118:
                _data = stage118Data;
                break;
            case 119:
                _data = stage119Data;
                break;
            case 120:
                _data = stage120Data;
                break;
            case 121:
                _data = stage121Data;
                break;
            case 122:
                _data = stage122Data;
                break;
            case 123:
                _data = stage123Data;
                break;
            case 124:
                _data = stage124Data;
                break;
            case 125:
                _data = stage125Data;
                break;
            case 126:
                _data = stage126Data;
                break;
            case 127:
                _data = stage127Data;
                break;
            case 128:
                _data = stage128Data;
                break;
            case 129:
                _data = stage129Data;
                break;
            case 130:
                _data = stage130Data;
                break;
            case 131:
                _data = stage131Data;
                break;
            case 132:
                _data = stage132Data;
                break;
            case 133:
                _data = stage133Data;
                break;
            case 134:
                _data = stage134Data;
                break;
            case 135:
                _data = stage135Data;
                break;
            case 136:
                _data = stage136Data;
                break;
            case 137:
                _data = stage137Data;
                break;
            case 138:
                _data = stage138Data;
                break;
            case 139:
                _data = stage139Data;
                break;
            case 140:
                _data = stage140Data;
                break;
            case 141:
                _data = stage141Data;
                break;
            case 142:
                _data = stage142Data;
                break;
            case 143:
                _data = stage143Data;
                break;
            case 144:
                _data = stage144Data;
                break;
            case 145:
                _data = stage145Data;
                break;
            case 146:
                _data = stage146Data;
                break;
            case 147:
                _data = stage147Data;
                break;
            case 148:
                _data = stage148Data;
                break;
            case 149:
                _data = stage149Data;
                break;
            case 150:
                _data = stage150Data;
                break;
            case 151:
                _data = stage151Data;
                break;
            case 152:
                _data = stage152Data;
                break;
            case 153:
                _data = stage153Data;
                break;
            case 154:
                _data = stage154Data;
                break;
            case 155:
                _data = stage155Data;
                break;
            case 156:
                _data = stage156Data;
                break;
            case 157:
                _data = stage157Data;
                break;
            case 158:
                _data = stage158Data;
                break;
            case 159:
                _data = stage159Data;
                break;
            case 160:
                _data = stage160Data;
                break;
            case 161:
                _data = stage161Data;
                break;
            case 162:
                _data = stage162Data;
                break;
            case 163:
                _data = stage163Data;
                break;
            case 164:
                _data = stage164Data;
                break;
            case 165:
                _data = stage165Data;
                break;
            case 166:
                _data = stage166Data;
                break;
            case 167:
                _data = stage167Data;
                break;
            case 168:
                _data = stage168Data;
                break;
            case 169:
                _data = stage169Data;
                break;
            case 170:
                _data = stage170Data;
                break;
            case 171:
                _data = stage171Data;
                break;
            case 172:
                _data = stage172Data;
                break;
            case 173:
                _data = stage173Data;
                break;
            case 174:
                _data = stage174Data;
                break;
            case 175:
                _data = stage175Data;
                break;
            case 176:
                _data = stage176Data;
                break;
            case 177:
                _data = stage177Data;
                break;
            case 178:
                _data = stage178Data;
                break;
            case 179:
                _data = stage179Data;
                break;
            case 180:
                _data = stage180Data;
                break;
            case 181:
                _data = stage181Data;
                break;
            case 182:
                _data = stage182Data;
                break;
            case 183:
                _data = stage183Data;
                break;
            case 184:
                _data = stage184Data;
                break;
            case 185:
                _data = stage185Data;
                break;
            case 186:
                _data = stage186Data;
                break;
            case 187:
                _data = stage187Data;
                break;
            case 188:
                _data = stage188Data;
                break;
            case 189:
                _data = stage189Data;
                break;
            case 190:
                _data = stage190Data;
                break;
            case 191:
                _data = stage191Data;
                break;
            case 192:
                _data = stage192Data;
                break;
            case 193:
                _data = stage193Data;
                break;
            case 194:
                _data = stage194Data;
                break;
            case 195:
                _data = stage195Data;
                break;
            case 196:
                _data = stage196Data;
                break;
            case 197:
                _data = stage197Data;
                break;
            case 198:
                _data = stage198Data;
                break;
            case 199:
                _data = stage199Data;
                break;
            case 200:
                _data = stage200Data;
                break;
            case 201:
                _data = stage201Data;
                break;
            case 202:
                _data = stage202Data;
                break;
            case 203:
                _data = stage203Data;
                break;
            case 204:
                _data = stage204Data;
                break;
            case 205:
                _data = stage205Data;
                break;
            case 206:
                _data = stage206Data;
                break;
            case 207:
                _data = stage207Data;
                break;
            case 208:
                _data = stage208Data;
                break;
            case 209:
                _data = stage209Data;
                break;
            case 210:
                _data = stage210Data;
                break;
            case 211:
                _data = stage211Data;
                break;
            case 212:
                _data = stage212Data;
                break;
            case 213:
                _data = stage213Data;
                break;
            case 214:
                _data = stage214Data;
                break;
            case 215:
                _data = stage215Data;
                break;
            case 216:
                _data = stage216Data;
                break;
            case 217:
                _data = stage217Data;
                break;
            case 218:
                _data = stage218Data;
                break;
            case 219:
                _data = stage219Data;
                break;
            case 220:
                _data = stage220Data;
                break;
            case 221:
                _data = stage221Data;
                break;
            case 222:
                _data = stage222Data;
                break;
            case 223:
                _data = stage223Data;
                break;
            case 224:
                _data = stage224Data;
                break;
            case 225:
                _data = stage225Data;
                break;
            case 226:
                _data = stage226Data;
                break;
            case 227:
                _data = stage227Data;
                break;
            case 228:
                _data = stage228Data;
                break;
            case 229:
                _data = stage229Data;
                break;
            case 230:
                _data = stage230Data;
                break;
            case 231:
                _data = stage231Data;
                break;
            case 232:
                _data = stage232Data;
                break;
            case 233:
                _data = stage233Data;
                break;
            case 234:
                _data = stage234Data;
                break;
            case 235:
                _data = stage235Data;
                break;
            case 236:
                _data = stage236Data;
                break;
            case 237:
                _data = stage237Data;
                break;
            case 238:
                _data = stage238Data;
                break;
            case 239:
                _data = stage239Data;
                break;
            case 240:
                _data = stage240Data;
                break;
            case 241:
                _data = stage241Data;
                break;
            case 242:
                _data = stage242Data;
                break;
            case 243:
                _data = stage243Data;
                break;
            case 244:
                _data = stage244Data;
                break;
            case 245:
                _data = stage245Data;
                break;
            case 246:
                _data = stage246Data;
                break;
            case 247:
                _data = stage247Data;
                break;
            case 248:
                _data = stage248Data;
                break;
            case 249:
                _data = stage249Data;
                break;
            case 250:
                _data = stage250Data;
                break;
            case 251:
                _data = stage251Data;
                break;
            case 252:
                _data = stage252Data;
                break;
            case 253:
                _data = stage253Data;
                break;
            case 254:
                _data = stage254Data;
                break;
            case 255:
                _data = stage255Data;
                break;
            case 256:
                _data = stage256Data;
                break;
            case 257:
                _data = stage257Data;
                break;
            case 258:
                _data = stage258Data;
                break;
            case 259:
                _data = stage259Data;
                break;
            case 260:
                _data = stage260Data;
                break;
            case 261:
                _data = stage261Data;
                break;
            case 262:
                _data = stage262Data;
                break;
            case 263:
                _data = stage263Data;
                break;
            case 264:
                _data = stage264Data;
                break;
            case 265:
                _data = stage265Data;
                break;
            case 266:
                _data = stage266Data;
                break;
            case 267:
                _data = stage267Data;
                break;
            case 268:
                _data = stage268Data;
                break;
            case 269:
                _data = stage269Data;
                break;
            case 270:
                _data = stage270Data;
                break;
            case 271:
                _data = stage271Data;
                break;
            case 272:
                _data = stage272Data;
                break;
            case 273:
                _data = stage273Data;
                break;
            case 274:
                _data = stage274Data;
                break;
            case 275:
                _data = stage275Data;
                break;
            case 276:
                _data = stage276Data;
                break;
            case 277:
                _data = stage277Data;
                break;
            case 278:
                _data = stage278Data;
                break;
            case 279:
                _data = stage279Data;
                break;
            case 280:
                _data = stage280Data;
                break;
            case 281:
                _data = stage281Data;
                break;
            case 282:
                _data = stage282Data;
                break;
            case 283:
                _data = stage283Data;
                break;
            case 284:
                _data = stage284Data;
                break;
            case 285:
                _data = stage285Data;
                break;
            case 286:
                _data = stage286Data;
                break;
            case 287:
                _data = stage287Data;
                break;
            case 288:
                _data = stage288Data;
                break;
            case 289:
                _data = stage289Data;
                break;
            case 290:
                _data = stage290Data;
                break;
            case 291:
                _data = stage291Data;
                break;
            case 292:
                _data = stage292Data;
                break;
            case 293:
                _data = stage293Data;
                break;
            case 294:
                _data = stage294Data;
                break;
            case 295:
                _data = stage295Data;
                break;
            case 296:
                _data = stage296Data;
                break;
            case 297:
                _data = stage297Data;
                break;
            case 298:
                _data = stage298Data;
                break;
            case 299:
                _data = stage299Data;
                break;
            // The cases run from 1 to 300 with no gaps, so every number in that range finds an
            // array.
            case 300:
                _data = stage300Data;
                break;
        }
        
        // For an unknown stage, mode, moves and the returned count are all 0, and targetData is
        // left untouched. Getters that index _data without a null check throw
        // NullReferenceException until a valid stage is loaded. GetStageWallNum, GetStageRow,
        // GetStageColum and DiamondForbiddenBirthInColum are the exceptions.
        if (null == _data)
        {
            // C# requires both out parameters to be assigned on every path, so they are set to 0
            // before the early return even though no layout was found.
            stageMode = 0;
            moves = 0;
            // This 0 looks the same as a loaded stage with no wall-like cells. A caller that needs
            // to tell the two apart can check GetStageRow, which is 0 only when nothing is loaded
            // or the layout has exactly two rows.
            return 0;
        }
        
        // Copies cell by cell because _data refers to the static layout array itself, so writing
        // to targetData leaves the layout intact for the next load. The bounds come from _data, so
        // targetData must be at least as large as the grid or an IndexOutOfRangeException is
        // thrown.
        for (int i = 0; i < GetStageRow(); i++)
        {
            // GetStageRow and GetStageColum are evaluated again on each pass, repeating their null
            // check and GetLength call. The bounds stay fixed because _data is not reassigned
            // inside the loops.
            for (int j = 0; j < GetStageColum(); j++)
            {
                // Only grid rows are copied, because the outer loop stops at GetStageRow and never
                // writes the two extra rows into targetData. For an 11 by 9 layout this fills
                // targetData[0..8, 0..8], and any other cells of targetData keep their old values.
                targetData[i, j] = _data[i, j];
                
                // Counts cells holding 1, 8, 9 or either mushroom value. GetStageWallNum tests the
                // same set, so keep the two lists equal when a value is added.
                if ((BACKGROUND_WALL == _data[i, j]) || (BACKGROUND_MUSHROOM == _data[i, j]) || (BACKGROUND_MUSHROOM_1 == _data[i, j]) || (BACKGROUND_MUSHROOM_2 == _data[i, j]) || (BACKGROUND_WALL_TYPE2 == _data[i, j]))
                {
                    // retCount becomes the method's return value.
                    retCount++;
                }
            }
        }

        // Rules row columns: 0 stage mode, 1 moves, 2 target score, 3 full score, 4 a per-mode
        // target or the colour count, 5 and 6 per-mode values, 7 cube type count. Each getter
        // below reads one of these cells, so a layout must fill the columns its mode uses.
        stageMode = _data[GetStageRow(), 0];
        // Both values come from the rules row, not from the grid. For an 11-row layout they are
        // _data[9, 0] for the mode and _data[9, 1] for the moves.
        moves = _data[GetStageRow(), 1];
        // Only grid cells are counted. For example, a 9 by 9 grid with 6 BACKGROUND_WALL cells and
        // 2 BACKGROUND_WALL_TYPE2 cells returns 8, the same number GetStageWallNum gives for this
        // stage.
        return retCount;
    }

    /// <summary>
    /// 获取关卡最高行参数
    /// </summary>
    public int GetToppestRow()
    {
        // Rules column 5. GetRescueTarget and GetStageGatherType read the same cell under other
        // meanings, so which meaning applies depends on the stage mode.
        return _data[GetStageRow(), 5];
    }

    /// <summary>
    /// 获取当前关卡颜色种类数
    /// </summary>
    public int GetColorSeq()
    {
        // The seven is fixed rather than taken from GetStageColum, so the layout must be at least
        // seven columns wide. On a narrower layout the read throws IndexOutOfRangeException, after
        // the slots before the missing column have already been written.
        for (int i = 0; i < 7; i++)
        {
            // Copies seven colour slots from the second extra row into StageManager, whose
            // _colorSeq must hold at least seven entries. This happens on every call, as a side
            // effect of reading the count.
            StageManager.GetInstance()._colorSeq[i] = _data[GetStageRow() + 1, i];
        }
        
        // The colour count in rules column 4 is returned separately from the slots. For example, a
        // count of 5 still copies all seven slots.
        return _data[GetStageRow(), 4];
    }

    /// <summary>
    /// 获取救援关卡参数
    /// </summary>
    public int GetRescueTarget(out int rescueCredit1, out int rescueCredit2)
    {
        // Column 6 here is also the cell that GetStageGatherType returns as t3, so the second
        // rescue credit and the third gather type share one stored value.
        rescueCredit1 = _data[GetStageRow(), 5];
        rescueCredit2 = _data[GetStageRow(), 6];
        // Column 4 is the rescue target, and columns 5 and 6 are the two credits.
        return _data[GetStageRow(), 4];
    }

    
    /// <summary>
    /// 获取小猪活动参数
    /// </summary>
    public int GetPigTarget()
    {
        // Column 4 carries the target for whichever mode the stage uses. The pig, flower, egg and
        // diamond getters, GetColorSeq and GetRescueTarget all read this same cell.
        return _data[GetStageRow(), 4];
    }

    /// <summary>
    /// 获取花朵参数
    /// </summary>
    public int GetFlowerTarget()
    {
        // Returns the column 4 value without checking the stage mode. On a stage of another mode
        // it still returns that stage's own column 4 number, such as its colour count.
        return _data[GetStageRow(), 4];
    }

    /// <summary>
    /// Needs a loaded stage and a layout at least eight columns wide, because column 7 of the rules
    /// row must exist. A 7-column layout throws IndexOutOfRangeException here.
    /// </summary>
    public int GetCubeTypeCount()
    {
        // Rules column 7.
        return _data[GetStageRow(), 7];
    }

    /// <summary>
    /// Reads the same cell as GetPigTarget, GetFlowerTarget and GetDiamondTarget, so for any loaded
    /// stage all four return the same number. Which getter the caller uses decides what that number
    /// means.
    /// </summary>
    public int GetEggTarget()
    {
        return _data[GetStageRow(), 4];
    }
    
    /// <summary>
    /// Counts each grid cell holding any of the three fruit-enemy values once, whichever of the
    /// three it is. A grid with two BACKGROUND_FRUIT_ENEMY_1 cells and one BACKGROUND_FRUIT_ENEMY_3
    /// cell gives 3. Nothing is read from the rules rows.
    /// </summary>
    public int GetEnemyTarget()
    {
        // Starts at 0, so a stage with no enemy cells reports a target of 0.
        int retNum = 0;
        // Bounds come from GameEngine's row and colum rather than from the layout, so they must
        // not exceed the loaded grid. A larger row count would reach the rules rows or run past
        // the array end.
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            // GameEngine.GetInstance() is called again on every pass of both loops, so row and
            // colum are read fresh each time. GameEngine must already hold the values for this
            // stage before any of these counters run.
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if ((BACKGROUND_FRUIT_ENEMY_1 == _data[i, j]) || (BACKGROUND_FRUIT_ENEMY_2 == _data[i, j]) || (BACKGROUND_FRUIT_ENEMY_3 == _data[i, j]) )
                {
                    retNum++;
                }
            }
        }
        return retNum;
    }

    /// <summary>
    /// Scans the GameEngine-bounded grid for the mushroom codes. For example, 3 BACKGROUND_MUSHROOM
    /// cells and 2 BACKGROUND_WALL cells give 3 here but 5 from GetStageWallNum, when GameEngine's
    /// bounds match the layout.
    /// </summary>
    public int GetMushroomTarget()
    {
        int retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Counts 8 and both mushroom values but, unlike the count in GetStageData, not 1
                // or 9.
                if ((BACKGROUND_MUSHROOM == _data[i,j]) || (BACKGROUND_MUSHROOM_1 == _data[i,j]) || (BACKGROUND_MUSHROOM_2 == _data[i,j]))
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }
    
    /// <summary>
    /// Column 4 of the rules row. Which columns may produce diamonds is decided separately, per
    /// column, by DiamondForbiddenBirthInColum from the second extra row.
    /// </summary>
    public int GetDiamondTarget()
    {
        return _data[GetStageRow(), 4];
    }


    /// <summary>
    /// 获取三种水果参数
    /// </summary>
    public void GetStageGatherType(out int t1, out int t2, out int t3)
    {
        // The three gather types sit in rules columns 4 to 6. Their goal counts are the first
        // three cells of the second extra row, which GetStageGatherTarget reads in the same order.
        t1 = _data[GetStageRow(), 4];
        // t2 and t3 come from columns 5 and 6 in that order, so the layout's column order sets
        // which gather type callers treat as second and third. GetStageGatherTarget pairs its t1,
        // t2 and t3 with them in the same order.
        t2 = _data[GetStageRow(), 5];
        t3 = _data[GetStageRow(), 6];
    }
    /// <summary>
    /// For a 9-row layout the three goals are _data[10, 0], _data[10, 1] and _data[10, 2]. The same
    /// cells are colour slots 0 to 2 for GetColorSeq and the diamond flags for columns 0 to 2, so
    /// one stored value serves each reading.
    /// </summary>
    public int GetStageGatherTarget(out int t1, out int t2, out int t3)
    {
        t1 = _data[GetStageRow()+1, 0];
        t2 = _data[GetStageRow()+1, 1];
        t3 = _data[GetStageRow()+1, 2];
        // Always 0; the results come only through the out values.
        return 0;
    }
    
    /// <summary>
    /// Needs a layout at least eight columns wide, or index 7 is out of range and the read throws
    /// IndexOutOfRangeException. On a wide enough layout this cell is also the diamond flag that
    /// DiamondForbiddenBirthInColum reads for column 7.
    /// </summary>
    public int GetStageCaseTarget()
    {
        // Column 7 of the second extra row. Columns 0 to 6 of that row hold the colour sequence
        // copied by GetColorSeq.
        return _data[GetStageRow()+1, 7];
    }

    /// <summary>
    /// 获取Score参数
    /// </summary>
    public int GetStageTargetScore(out int targetScore, out int stageFullScore)
    {
        // Column 2 is the target and column 3 the full score. A rules row starting 0, 25, 5000,
        // 12000 gives a return value of 5000, targetScore 5000 and stageFullScore 12000, while
        // GetStageData reports mode 0 and 25 moves.
        targetScore = _data[GetStageRow(), 2];
        stageFullScore = _data[GetStageRow(), 3];
        // The target score is both returned and written to targetScore.
        return targetScore;
    }

    /// <summary>
    /// 获取关卡中链锁上限制的数量
    /// </summary>
    public int GetStageKeyLockNum()
    {
        // Counts only grid cells equal to BACKGROUND_CHAIN_LOCK. GetStageKeyNum makes the same
        // scan for BACKGROUND_CHAIN_KEY, so the two counts are independent and neither checks the
        // other.
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if (BACKGROUND_CHAIN_LOCK == _data[i, j])
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }

    /// <summary>
    /// 获取关卡中链锁上钥匙的数量
    /// </summary>
    public int GetStageKeyNum()
    {
        // Same scan as GetStageKeyLockNum but for key cells. A grid with 3 lock cells and 2 key
        // cells gives 3 there and 2 here.
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if (BACKGROUND_CHAIN_KEY == _data[i, j])
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }



    /// <summary>
    /// 获取关卡地雷数量
    /// </summary>
    public int GetStageMineNum()
    {
        var retNum = 0;
        // Rows are bounded by the layout's grid height, while columns come from GameEngine.
        for (int i = 0; i < GetStageRow(); i++)
        {
            // If GameEngine's colum is wider than the layout, reading past the last column throws
            // IndexOutOfRangeException. A smaller colum just leaves the right-hand columns
            // uncounted.
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Each of the three mine values counts once. GetStageJewelsNum excludes exactly
                // these three values, so a mine cell is never also counted as a jewel.
                if ((BACKGROUND_WHITE_MINE_1 == _data[i, j]) || (BACKGROUND_WHITE_MINE_2 == _data[i, j]) || (BACKGROUND_WHITE_MINE_3 == _data[i, j]))
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }

    /// <summary>
    /// A green case cell adds 1 here and 1 to GetStageCaseNum. A grid with 2 green and 3 red cases
    /// gives 2 here and 5 there.
    /// </summary>
    public int GetGreenCaseNum()
    {
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Green cases are also included in GetStageCaseNum, so the two counts overlap.
                if (BACKGROUND_CASE_GREEN == _data[i, j])
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }

    public int GetStageCaseNum()
    {
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Counts a case of any of the five colours.
                if ((BACKGROUND_CASE_RED == _data[i, j]) || (BACKGROUND_CASE_BLUE == _data[i, j])
                    || (BACKGROUND_CASE_GREEN == _data[i, j]) || (BACKGROUND_CASE_PURPLE == _data[i, j]) || 
                    (BACKGROUND_CASE_WHITE == _data[i, j]))
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }


    /// <summary>
    /// 获取关卡所有方块数量（除了墙和黑洞）
    /// </summary>
    public int GetStageJewelsNum()
    {
        // Cells holding BACKGROUND_MUSHROOM, BACKGROUND_MUSHROOM_1, BACKGROUND_MUSHROOM_2 or
        // BACKGROUND_WALL_TYPE2 are not excluded, so they count here even though GetStageWallNum
        // counts them as wall-like. A 9 by 9 grid with 10 BACKGROUND_WALL cells, 2 black-hole
        // cells and 3 mine cells gives 81 - 15 = 66.
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Counts every cell that is not 1, not one of the nine black-hole values and not
                // one of the three mine values.
                if ((BACKGROUND_WALL != _data[i, j]) && (BACKGROUND_BLACK_HOLE_1 != _data[i, j]) 
                    && (BACKGROUND_BLACK_HOLE_2 != _data[i, j]) && (BACKGROUND_BLACK_HOLE_3 != _data[i, j]) 
                    && (BACKGROUND_BLACK_HOLE_4 != _data[i, j]) && (BACKGROUND_BLACK_HOLE_5 != _data[i, j]) 
                    && (BACKGROUND_BLACK_HOLE_6 != _data[i, j]) && (BACKGROUND_BLACK_HOLE_7 != _data[i, j]) 
                    && (BACKGROUND_BLACK_HOLE_8 != _data[i, j]) && (BACKGROUND_BLACK_HOLE_9 != _data[i, j]) 
                    && (BACKGROUND_WHITE_MINE_1 != _data[i, j]) && (BACKGROUND_WHITE_MINE_2 != _data[i, j]) && (BACKGROUND_WHITE_MINE_3 != _data[i, j]))
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }
    
    /// <summary>
    /// 获取关卡泥土数量
    /// </summary>
    public int GetStageTargetMud()
    {
        // Each mud code counts once whatever it is combined with, so a BACKGROUND_BUG_MUD_2 cell
        // adds 1 just as a plain BACKGROUND_MUD cell does. A new mud combination needs its own
        // term in this condition, or its cells are left out of the target.
        var retNum = 0;
        for (int i = 0; i < GameEngine.GetInstance().row; i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                // Counts every mud value, including mud combined with blank, bug and mushroom
                // cells, at each numbered variant.
                if ((BACKGROUND_MUD == _data[i, j]) || (BACKGROUND_MUD_1 == _data[i, j]) 
                                                    || (BACKGROUND_MUD_2 == _data[i, j])
                                                    || (BACKGROUND_MUD_3 == _data[i, j]) 
                                                    || (BACKGROUND_BLANK_NO_FRUIT_MUD == _data[i, j]) 
                                                    || (BACKGROUND_BLANK_NO_FRUIT_MUD_1 == _data[i, j]) 
                                                    || (BACKGROUND_BLANK_NO_FRUIT_MUD_2 == _data[i, j]) 
                                                    || (BACKGROUND_BLANK_NO_FRUIT_MUD_3 == _data[i, j])
                                                    || (BACKGROUND_BUG_MUD == _data[i, j]) || (BACKGROUND_BUG_MUD_1 == _data[i, j])
                                                    || (BACKGROUND_BUG_MUD_2 == _data[i, j]) || (BACKGROUND_BUG_MUD_3 == _data[i, j]) 
                                                    || (BACKGROUND_MUSHROOM_MUD == _data[i, j]) || (BACKGROUND_MUSHROOM_MUD_1 == _data[i, j]) 
                                                    || (BACKGROUND_MUSHROOM_MUD_2 == _data[i, j]) || (BACKGROUND_MUSHROOM_MUD_3 == _data[i, j])
                                                    || (BACKGROUND_MUSHROOM_1_MUD == _data[i, j]) || (BACKGROUND_MUSHROOM_1_MUD_1 == _data[i, j]) 
                                                    || (BACKGROUND_MUSHROOM_1_MUD_2 == _data[i, j]) || (BACKGROUND_MUSHROOM_1_MUD_3 == _data[i, j])
                                                    || (BACKGROUND_MUSHROOM_2_MUD == _data[i, j]) || (BACKGROUND_MUSHROOM_2_MUD_1 == _data[i, j]) 
                                                    || (BACKGROUND_MUSHROOM_2_MUD_2 == _data[i, j]) || (BACKGROUND_MUSHROOM_2_MUD_3 == _data[i, j]))

                {
                    retNum++;
                }
            }
        }

        return retNum;
    }

    /// <summary>
    /// Gives the same number as GetStageData's return for the loaded stage without needing a target
    /// array, because both scan the layout-bounded grid for the same set of codes. GameEngine's row
    /// and colum play no part here.
    /// </summary>
    public int GetStageWallNum()
    {
        var retNum = 0;
        // This guard makes this the one counter that can be called before any stage is loaded; in
        // that case it returns 0.
        if (null == _data)
        {
            return 0;
        }
        for (int i = 0; i < GetStageRow(); i++)
        {
            for (int j = 0; j < GetStageColum(); j++)
            {
                if ((BACKGROUND_WALL == _data[i, j]) || (BACKGROUND_MUSHROOM == _data[i, j]) || (BACKGROUND_MUSHROOM_1 == _data[i, j]) || 
                    (BACKGROUND_MUSHROOM_2 == _data[i, j]) || (BACKGROUND_WALL_TYPE2 == _data[i, j]))
                {
                    retNum++;
                }
            }
        }

        return retNum;
    }

    /// <summary>
    /// 获取关卡数据行数
    /// </summary>
    public int GetStageRow()
    {
        if (null == _data)
        {
            return 0;
        }
        // The layout holds the grid rows followed by two extra rows, so this value is both the
        // grid height and the index of the first extra row (the rules row). For example, an 11 by
        // 9 layout gives 9 grid rows, the rules row at index 9 and the second extra row at index
        // 10. With nothing loaded it is 0, so grid loops bounded by it run zero times.
        return _data.GetLength(0) - 2;
    }

    /// <summary>
    /// 获取关卡数据列数
    /// </summary>
    public int GetStageColum()
    {
        if (null == _data)
        {
            return 0;
        }
        // Returns the full array width, which the two extra rows share because the layout is
        // rectangular. For a 9-column layout the rules row has columns 0 to 8, so rules column 7
        // exists only when the width is at least 8.
        return _data.GetLength(1);
    }

    /// <summary>
    /// 钻石在此列禁止生成
    /// </summary>
    /// <param name="c">列号</param>
    /// <returns>true : 此列禁止生成， false：此列能生成</returns>
    public bool DiamondForbiddenBirthInColum(int c)
    {
        // Columns outside the grid report forbidden, so callers can pass any index. With nothing
        // loaded GetStageColum is 0, so every column returns true before _data is touched.
        if ((c < 0) || (c >= GetStageColum()))
        {
            // A caller scanning columns -1 to 9 on a 9-column layout gets true at -1 and at 9
            // instead of an IndexOutOfRangeException.
            return true;
        }
        // Reads the second extra row: 0 allows diamonds in column c, and any other value forbids
        // them. For example, a 9-column layout uses cells 0 to 8 of that row. This is the same row
        // GetColorSeq and GetStageCaseTarget read.
        if (0 == _data[GetStageRow()+1, c])
        {
            return false;
        }

        // Any nonzero cell, positive or negative, reaches this return and forbids diamonds in that
        // column.
        return true;
    }
}
