/*
 * Builds the list of items for taxonomy output from loaded accounting data, then checks it.
 * LoadSumFiles fills four holders in a fixed order and must succeed before MergeData. MergeData
 * creates one XbrlInfo per DskInfo, filling in its total from SumInfo and its display data from
 * MasterInfo. Unless the period type is Year, it also folds the SS sections and their change
 * reasons into NormalizedSSInfo. It then sets extension flags by passing them down to children and
 * by comparing amounts against BS net assets and PL net income, and appends those rows too.
 * Finally it gives every item an order and verifies the list. The Check methods and
 * GetXbrlInfoHolder then read the same holder fields that these steps change in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

// <<FR仕訳インポート用データ前処理>>-共通-
//  全体管理クラス
//

namespace Evnevo.FRInfoProcessor.Data
{
  /// <summary>
  /// Holds every loaded and derived list in its fields. Its public methods have to be called in
  /// sequence: LoadSumFiles, then MergeData, then the checks.
  /// </summary>
  class DataFacade
  {
    // ファイル情報保存域
    private DskInfoHolder _dskinfos;
    /// <summary>
    /// Master rows in master-file order. getIndexFromMasterInfoList and the order calculation
    /// depend on the rows of one report type being contiguous and on Depth and ParentUniqueName
    /// describing the tree.
    /// </summary>
    private MasterInfoHolder _masterinfos;
    private SumInfoHolder _suminfos;
    private SSInfoHolder _ssinfos;
    /// <summary>
    /// Created only by MergeData, and only when the period type is not Year, so it stays null for
    /// yearly runs.
    /// </summary>
    private NormalizedSSInfoHolder _nmlssinfos;
    /// <summary>
    /// MergeData creates this only while it is null, and every merge step appends to its list.
    /// </summary>
    private XbrlInfoHolder _xbrlinfos;


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DataFacade( )
    {
      // 情報格納保存域を初期化
      _dskinfos = null;
      // LoadSumFiles and MergeData create the holders on demand. While any of the four loaded
      // holders is null, MergeData returns ErrSequence.
      _masterinfos = null;
      _suminfos = null;
      _ssinfos = null;
      _nmlssinfos = null;
      _xbrlinfos = null;
    }

    /// MasterInfoListからreptypとuniquenameの合致するindex取得
    /// <param name="reptyp">取得対象科目帳票種別</param>
    /// <param name="uniquename">取得対象科目一意名称</param>
    /// <param name="startindex">検索開始位置( 0～list.Count-1 )(初期値：0)</param>
    /// <param name="loopendval">検索終了位置(この位置は含まない)(初期値：-1)(※0未満:list.Count)</param>
    private int getIndexFromMasterInfoList( int reptyp , string uniquename , int startindex = 0 , int loopendval = -1 )
    {
      // beEntry becomes true once the scan reaches a row of the wanted report type. The first row
      // of a different type after that ends the search, because the code assumes one report type
      // is a single block. For example, with types BS,BS,PL,PL,SS and a PL name that is missing,
      // rows 2 and 3 are checked and the scan stops at 4, returning -1.
      bool beEntry = false;
      int index = -1;
      int endposition = loopendval;

      // With no master loaded, the result is -1, the same value as not found.
      if( _masterinfos == null ){
        return index;
      }
      // A negative end means the end of the list. startindex is used as given, so callers pass a
      // position after a parent to search only inside its range.
      if( endposition < 0 ){
        //自動設定
        endposition = _masterinfos.list.Count;
      }

      for( int i = startindex ; i < endposition ; i++ ){
        MasterInfo m = _masterinfos.list[i];
        if( reptyp == (int)DataExtentions.LineageToReportType( m ) ){
          beEntry = true;
          // A row of the right type with another name keeps the scan going inside the block.
          if( !uniquename.EqualsLow( m.UniqueName ) ){
            continue;
          }
          index = i;
          break;
        } else if( beEntry ){
          //すでに合致帳票を通過した後なので終了(1要素も合致しませんでした)
          break;
        }
      }

      return index;
    }

    /// MasterInfoList,DskInfoList,SumInfoListをXbrlInfoListに設定
    private void mdSub_BsPlCrToXbrl( )
    {
      try{
        // Each DskInfo yields exactly one XbrlInfo, in DskInfo order. BS, PL and CR rows therefore
        // come before any SS rows added later.
        foreach( DskInfo dski in _dskinfos.list ){
          XbrlInfo tmp = new XbrlInfo( dski );

          //合計残高を設定
          foreach( SumInfo sm in _suminfos.list ){
            // Only the first SumInfo whose Code equals LinkedKmkCode supplies the amount. Without
            // a match, the amount stays as the XbrlInfo constructor set it.
            if( dski.LinkedKmkCode == sm.Code ){
              tmp.Amount = sm.Amount;
              break;
            }
          }

          //タクソノミ出力情報を設定
          if( dski.MasterCode != 0 ){
            foreach( MasterInfo m in _masterinfos.list ){
              if( dski.MasterCode == m.MasterCode ){
                tmp.Abst = m.Abst != 0;
                tmp.Order = m.Order;
                break;
              }
            }
          }

          //XbrlInfo追加
          _xbrlinfos.list.Add( tmp );
        }       

      } catch( Exception ex ){
        // Every step here logs the full exception text and rethrows, so MergeData sees the same
        // exception and logs it again.
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    /// NormalizedSSInfoのMergeSome実行
    private void mdSub_SSMergeSomeInfos( long SSSumType )
    {
      FRICResultCode retcode;
      DeSSType sstype = DeSSType.SSRoot;
      string hdnsyParentUName;
      int ParentHdnPosition;
      List<string> NA_NotIncludeUNames = new List<string>();
      List<SSSortableHendoList> tmpList = new List<SSSortableHendoList>();

      try{

        // A failure here is only logged and the merge goes on with whatever captions were set.
        retcode = _nmlssinfos.SetExCaptionAndEnableYN( _ssinfos.cmninfo.ItemNameAry );
        if( retcode != FRICResultCode.Success ){
          Log.LogUty.ErrRet( retcode );
        }

        // Because && binds tighter than ||, SSSumType 1 takes sections whose name contains "0" and
        // 2 takes those containing "1". Any other value processes no section.
        foreach( SSSumInfo ssi in _ssinfos.list ){

          //指定
          if( SSSumType == 1
           && ssi.SectionName.Contains( "0" )
            || SSSumType == 2
             && ssi.SectionName.Contains( "1" ) ){

            // The type read from the section name picks the NormalizedSSInfo rows that receive
            // this section's amounts.
            sstype = ssi.GetSSTypeFromSectionName();

            tmpList.Clear();
            NA_NotIncludeUNames.Clear();

            // The parent is the HendoTotal heading for this type. For ShinkabuMoshikomi and
            // JikoKabushikiMoshikomi it is cleared, so every change reason of those sections
            // becomes an SrAcc item with no master match.
            hdnsyParentUName = _nmlssinfos.GetParentUniqueNameFromTypes(
                                   sstype
                                 , DeSSSubType.HendoTotal );
            if( sstype == DeSSType.ShinkabuMoshikomi
             || sstype == DeSSType.JikoKabushikiMoshikomi ){
              hdnsyParentUName = string.Empty;
            }
            ParentHdnPosition = -1;

            // Finds the first SS master row with the parent's unique name. Its position bounds all
            // later child searches.
            if( 0 < hdnsyParentUName.Length ){
              for( int j = 0 ; j < _masterinfos.list.Count ; j++ ){
                if( _masterinfos.list[j].LineageToReportType() == DeReportType.SS
                 && hdnsyParentUName.EqualsLow( _masterinfos.list[j].UniqueName ) ){
                  ParentHdnPosition = j;
                  break;
                }
              }
            }

            //変動事由位置判定失敗
            if( 0 < hdnsyParentUName.Length && ParentHdnPosition < 0 ){
              // A known parent name that is absent from the SS master is fatal, because the change
              // reasons could not be placed under it.
              throw new Exception( "変動事由位置判定失敗" );
            }

            //変動事由項目と重複させない科目を追加
            if( 0 < ParentHdnPosition ){

              //一意名称リストを規定値(重複させないタイプ)に設定
              if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodREBFAbstract" ) ){
                // For each recognized parent heading, one or two fixed item names are listed.
                // These are added once as matched zero-amount entries and are kept from being
                // matched again by caption below.
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetIncome" );
              } else if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodREAbstract" ) ){
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetIncomeRENonconsolidated" );
              } else if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodSEAbstract" ) ){
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetIncomeSE" );
              } else if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodVTAAbstract" ) ){
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetChangesOfItemsOtherThanShareholdersEquityVTA" );
              } else if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodSRSAbstract" ) ){
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetChangesOfItemsOtherThanShareholdersEquitySRS" );
              } else if( hdnsyParentUName.EqualsLow( "jpfr-t-cte_ChangesOfItemsDuringThePeriodNAAbstract" ) ){
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetChangesOfItemsOtherThanShareholdersEquityNA" );
                NA_NotIncludeUNames.Add( "jpfr-t-cte_NetIncomeNA" );
              }

              //取得
              foreach( string UName in NA_NotIncludeUNames ){
                // Each listed name is searched only after the parent position, and the first match
                // is used. A name not found there is silently left out.
                for( int j = ParentHdnPosition + 1 ; j < _masterinfos.list.Count ; j++ ){
                  MasterInfo mi = _masterinfos.list[j];
                  if( UName.EqualsLow( mi.UniqueName ) ){

                    SSSortableHendoList ssortbl = new SSSortableHendoList();
                    ssortbl.Order = mi.Order;
                    ssortbl.UniqueName = mi.UniqueName;
                    ssortbl.BaseCaption = mi.Caption;
                    ssortbl.Caption = mi.Caption;
                    ssortbl.IsMatched = true;
                    ssortbl.Amount = decimal.Zero;
                    tmpList.Add( ssortbl );

                    break;
                  }
                }
              }
            }

            //科目追加(変動事由用)
            for( int j = 0 ; j < _ssinfos.cmninfo.JiyuNameAry.Length ; j++ ){

              //判断
              if( _ssinfos.cmninfo.JiyuNameAry[j].Length <= 0
               || ssi.HendoAry[j] == decimal.Zero ){

                //変動事由名称なし又は変動事由金額が0のものを除外する
                continue;
              }

              //作成
              SSSortableHendoList tmpSSL = new SSSortableHendoList();
              // Entries start unmatched with order -1. JiyuNameAry and HendoAry are read by the
              // same index j, so a reason is skipped when its name is empty or its amount in this
              // section is zero.
              tmpSSL.Order = -1;
              tmpSSL.UniqueName = string.Empty;
              tmpSSL.BaseCaption = string.Empty;
              tmpSSL.Caption = string.Empty;
              tmpSSL.IsMatched = false;
              tmpSSL.Amount = decimal.Zero;
              if( 0 < ParentHdnPosition ){
                //変動事由位置確認済みなのでマスタ探索

                for( int k = ParentHdnPosition + 1 ; k < _masterinfos.list.Count ; k++ ){
                  MasterInfo m = _masterinfos.list[k];

                  //変動事由項目の深さを越えたら検索終了
                  if( m.Depth <= _masterinfos.list[ParentHdnPosition].Depth ){
                    break;
                  }
                  // A match needs an SS row whose ParentUniqueName equals the parent exactly, with
                  // Equals rather than EqualsLow, and whose caption, after CutSpace, passes
                  // CompareIW against the reason name.
                  if( m.LineageToReportType() == DeReportType.SS
                   && m.ParentUniqueName.Equals( hdnsyParentUName )
                   && Extensions.CompareIW(
                        m.Caption.CutSpace()
                      , _ssinfos.cmninfo.JiyuNameAry[j] ) ){
                    //マスタ上の変動科目名称に合致

                    tmpSSL.Order = m.Order;
                    tmpSSL.UniqueName = m.UniqueName;
                    tmpSSL.Caption = m.Caption;
                    tmpSSL.IsMatched = true;

                    // If the caption match lands on one of the fixed names added above, the entry
                    // goes back to unmatched and becomes its own SrAcc item. The fixed item is
                    // then not listed twice.
                    foreach( string UName in NA_NotIncludeUNames ){
                      if( m.UniqueName.EqualsLow( UName ) ){
                        //重複させない一意名称リストに存在しないことを条件とする
                        tmpSSL.Order = -1;
                        tmpSSL.UniqueName = string.Empty;
                        tmpSSL.Caption = string.Empty;
                        tmpSSL.IsMatched = false;
                        break;
                      }
                    }

                    // Only the first caption match is considered, even when it was reverted.
                    break;
                  }
                }
              }
              if( !tmpSSL.IsMatched ){
                //マスタ上に該当科目なし
                tmpSSL.UniqueName = "SrAcc_SrAccSSHnd"
                     + ssi.SectionName.Replace( "[" , "" ).Replace( "]" , "" )
                     + j.ToString();
                // An unmatched reason gets a generated name from the section name without brackets
                // plus its index. Its order 10000+j places it after every entry with a smaller
                // order. For example, section "[A]" with j=3 gives "SrAcc_SrAccSSHndA3" and order
                // 10003.
                tmpSSL.Caption = _ssinfos.cmninfo.JiyuNameAry[j];
                tmpSSL.Order = 10000 + j;
              }
              // BaseCaption always keeps the raw reason name, even when Caption came from the
              // master.
              tmpSSL.BaseCaption = _ssinfos.cmninfo.JiyuNameAry[j];
              tmpSSL.Amount = ssi.HendoAry[j];

              //追加
              tmpList.Add( tmpSSL );
            }

            //変動Orderでソート
            tmpList.Sort( (a, b) => a.Order.CompareTo( b.Order ) );

            //NormalizedSSInfoに変動事由追加
            foreach( SSSortableHendoList ssl in tmpList ){
              // Entries are added in sorted order. The fifth argument is true exactly for
              // unmatched entries, which carry the generated SrAcc names.
              _nmlssinfos.AddHendoAmount(
                  sstype
                , ssl.UniqueName
                , ssl.BaseCaption
                , ssl.Caption
                , !ssl.IsMatched
                , ssl.Amount );
            }

            //合計値を設定
            _nmlssinfos.SetAmounts(
                sstype
              , ssi.Zenki
              , ssi.Other
              , ssi.TokiJunRieki
              , ssi.HendoTotal
              , ssi.Kimatsu );
          }
        }

      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    /// NormalizedSSInfoの拡張状態の補正と継承
    private void mdSub_SSExtendValueInherit( )
    {
      // Set during the first pass and acted on only after that pass's loop has finished, so the
      // list is never extended while it is being walked.
      bool Enter_IsThereExtendHyokaKansan = false;

      try{

        // Pass 0 walks list and pass 1 walks hendolist. In both passes, parents are looked up only
        // in list.
        for( int x = 0 ; x < 2 ; x++ ){

          foreach( NormalizedSSInfo nmsi in (
              x == 0 ? _nmlssinfos?.list : _nmlssinfos?.hendolist ) ){

            //固定科目は拡張OFF
            if( nmsi.IsFixed && nmsi.IsExtend ){ nmsi.IsExtend = false; }

            //評価換算差額等の拡張科目の有無を判定
            if( x == 0 && nmsi.Type == DeSSType.HyokaKansan
              && nmsi.IsExtend && nmsi.BaseUniqueName.StartsWith( "jpfr" )
              && _nmlssinfos.IsThereExtendHyokaKansan( ) == false ){
              // Requests the extra HyokaKansan extension item only when a non-fixed standard
              // HyokaKansan row has extension on and the holder reports that no such item exists
              // yet.
              Enter_IsThereExtendHyokaKansan = true;
            }

            // Inheritance only switches flags on, never off, because a child is updated only while
            // its own flag is false. One pass carries a flag down several levels only when parents
            // come before their children in the list.
            if( !nmsi.IsFixed ){
              //固定科目以外は、固定科目でない親科目から拡張状態を引き継ぐ
              foreach( NormalizedSSInfo nmsip in _nmlssinfos.list ){
                if( nmsi.BaseParentUniqueName.EqualsLow( nmsip.BaseUniqueName )
                    && !nmsip.IsFixed && !nmsi.IsExtend ){
                  nmsi.IsExtend = nmsip.IsExtend;
                }
              }
            }
          }

          //評価換算差額等の拡張科目を追加
          if( x == 0 & Enter_IsThereExtendHyokaKansan ){
            _nmlssinfos.AddExtendHyokaKansan( );
          }
        }

      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    // NormalizedSSInfoとXbrlInfo(BSの期末科目、PLの当期純利益)の金額を突合し、
    // 合致しない科目を拡張ONに補正する
    private void mdSub_SSButtOtherReports( )
    {
      try{
        bool EnterIF;

        // Pass 1 goes from XBRL rows to SS rows and covers only money items, excluding the
        // LiabilitiesAndNetAssets total.
        foreach( XbrlInfo xbinfo in _xbrlinfos.list ){

          //金額科目の場合に判断
          if( xbinfo.ItemType == (int)DeItemType.Money
           && !xbinfo.UniqueName.EqualsLow( "jpfr-t-cte_LiabilitiesAndNetAssets" ) ){

            // Integer division keeps the leading part of Lineage, so for example 1305/100 is 13
            // and selects the net-assets rows named in the comment below.
            if( xbinfo.ReportType == (int)DeReportType.BS && xbinfo.Lineage / 100 == 13 ){
              //BSで純資産の場合

              EnterIF = false;
              // Uses the first non-fixed closing-balance row with the same base name. Its
              // extension flag spreads to the BS row, and a differing amount switches the flag on
              // for both. A fixed row stops the search without changing either.
              foreach( NormalizedSSInfo nmlc in _nmlssinfos.list ){
                if( nmlc.SubType == DeSSSubType.KimatsuAmount
                 && nmlc.BaseUniqueName.EqualsLow( xbinfo.UniqueName ) ){

                  //合致
                  EnterIF = true;
                  //固定科目は判定しない
                  if( nmlc.IsFixed ){
                    break;
                  }

                  if( nmlc.IsExtend ){ xbinfo.IsExtend = true; }

                  //金額が異なる場合は双方拡張ONにします。
                  if( xbinfo.Amount == nmlc.Amount ){
                    break;
                  } else {
                    xbinfo.IsExtend = true;
                    nmlc.IsExtend = true;
                    break;
                  }
                }
              }

              //期末科目へ未合致&金額ありの場合なので拡張ONにしておきます。
              if( !EnterIF && xbinfo.Amount != decimal.Zero ){
                // A BS net-assets amount of zero with no SS closing row leaves the flag unchanged.
                xbinfo.IsExtend = true;
              }
            } else if( xbinfo.ReportType == (int)DeReportType.PL && xbinfo.UniqueName.EqualsLow( "jpfr-t-cte_NetIncome" ) ){
              //PLで当期純利益

              EnterIF = false;
              // CompareAmount works on a copy, and the BS row takes the copy's flag only when the
              // call returns true. Otherwise the search goes on to the next entry with the same
              // base name.
              foreach( NormalizedSSInfo nmlc in _nmlssinfos.hendolist ){
                if( nmlc.BaseUniqueName.EqualsLow( xbinfo.UniqueName ) ){

                  //合致
                  XbrlInfo cltmpxbi = new XbrlInfo( xbinfo );
                  EnterIF = nmlc.CompareAmount( ref cltmpxbi );
                  if( EnterIF ){
                    xbinfo.IsExtend = cltmpxbi.IsExtend;
                    break;
                  }
                }
              }

              //変動事由へ未合致&金額ありの場合なので拡張ONにしておきます。
              if( !EnterIF && xbinfo.Amount != decimal.Zero ){
                xbinfo.IsExtend = true;
              }
            }
          }
        }

        // Pass 2 goes from SS rows to XBRL rows. Each non-fixed closing row is compared with every
        // BS row until CompareAmount returns true, and the matched BS row takes the copy's flag.
        foreach( NormalizedSSInfo nmlc in _nmlssinfos.list ){
          //期末のみで固定科目は再判定はしないこと。
          if( nmlc.SubType == DeSSSubType.KimatsuAmount
           && !nmlc.IsFixed ){

            EnterIF = false;
            foreach( XbrlInfo xbinfo in _xbrlinfos.list ){
              if( xbinfo.ReportType == (int)DeReportType.BS ){
                //BS
                XbrlInfo cltmpxbi = new XbrlInfo( xbinfo );
                EnterIF = nmlc.CompareAmount( ref cltmpxbi );
                if( EnterIF ){
                  //貸借対照表へ合致
                  xbinfo.IsExtend = cltmpxbi.IsExtend;
                  break;
                }
              }
            }

            //貸借対照表へ未合致で期末に金額がある場合なので拡張ONにしておきます。
            if( !EnterIF && nmlc.Amount != decimal.Zero ){
              nmlc.IsExtend = true;
            }
          }
        }

        // Pass 3 does the same for NetIncome change rows against PL rows. The break after
        // switching a flag on ends the whole loop at the first unmatched nonzero NetIncome entry.
        foreach( NormalizedSSInfo nmlc in _nmlssinfos.hendolist ){
          //当期純利益のみ判定
          if( nmlc.BaseUniqueName.EqualsLow( "jpfr-t-cte_NetIncome" ) ){

            EnterIF = false;
            foreach( XbrlInfo xbinfo in _xbrlinfos.list ){
              if( xbinfo.ReportType == (int)DeReportType.PL ){
                //PL
                XbrlInfo cltmpxbi = new XbrlInfo( xbinfo );
                EnterIF = nmlc.CompareAmount( ref cltmpxbi );
                if( EnterIF ){
                  //損益計算書へ合致
                  xbinfo.IsExtend = cltmpxbi.IsExtend;
                  break;
                }
              }
            }

            //損益計算書へ未合致で金額がある場合なので拡張ONにしておきます。
            if( !EnterIF && nmlc.Amount != decimal.Zero ){
              nmlc.IsExtend = true;
              break;
            }
          }
        }

      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    /// NormalizedSSInfoをXbrlInfo用ListのXbrlInfoに設定
    private void mdSub_SsToXbrl( NormalizedSSInfo dt )
    {
      try{
        // Every NormalizedSSInfo passed in is appended, in call order. MergeData depends on that
        // order so that change reasons follow their heading.
        XbrlInfo xtmp = new XbrlInfo( dt );

        // Generated SrAcc rows skip the master and keep what the XbrlInfo constructor set. Others
        // take display data from the first suitable SS master row.
        if( !dt.BaseUniqueName.StartsWith( "SrAcc" ) ){
          //固定科目はmasterinfosで処理
          foreach( MasterInfo m in _masterinfos.list ){
            // Opening rows take only a master row whose caption starts with "当期首", and closing
            // rows one starting with "当期末". This chooses the matching row when one unique name
            // appears on more than one SS master row.
            if( dt.BaseUniqueName.EqualsLow( m.UniqueName )
             && m.LineageToReportType() == DeReportType.SS ){
              //マスタ情報に合致

              if( dt.SubType == DeSSSubType.ZenkiAmount
                   && !m.Caption.StartsWith( "当期首" ) ){
                //期首は"当期首"で始まる科目のみ
                continue;
              }
              if( dt.SubType == DeSSSubType.KimatsuAmount
                   && !m.Caption.StartsWith( "当期末" ) ){
                //期末は"当期末"で始まる科目のみ
                continue;
              }

              // Without a suitable master row, ClassCaption, Abst and Order stay as constructed,
              // and the row is still appended.
              xtmp.ClassCaption = m.ClassCaption;
              xtmp.Abst = m.Abst != 0;
              xtmp.Order = m.Order;
              break;
            }
          }
        }

        //XbrlInfo追加
        _xbrlinfos.list.Add( xtmp );
      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    /// <summary>
    /// Walks the XBRL list in order and sets each non-root item's Order and OrderType. Items found
    /// in the master use the master order. Items under an SrAcc parent are numbered per parent GID.
    /// All others get an order between the master orders of neighbouring siblings.
    /// </summary>
    private void mdSub_UpdateXbrlOrder( )
    {
      int masterIndex, stepDigits;
      double orderStep, lowerOrder, upperOrder;
      bool EnterThen;
      // prevParentUniqueName, lowerOrder, orderStep and upperOrder carry over between consecutive
      // items with the same parent. Each item in such a run gets the previous order plus the step.
      string prevParentUniqueName;

      prevParentUniqueName = string.Empty;
      orderStep = 0;
      lowerOrder = 0;
      upperOrder = 0;

      //SrAcc科目の連番管理用。
      //親GUID：最終order、を保持
      Dictionary< Guid, double > guidHyuji_orderSeeds = new Dictionary< Guid, double >( );

      try{
        // Items are handled in list order, and the parent search below goes backwards from the
        // current item. A parent therefore has to come before its children in the list.
        foreach( XbrlInfo xbi in _xbrlinfos.list ){
          // Root rows have no parent name and an empty parent GID. They reset the run so the next
          // child works out its range again.
          if( string.IsNullOrEmpty( xbi.XbrlParentUniqueName )
           && xbi.XbrlParentGID == Guid.Empty ){

            //root扱い
            prevParentUniqueName = string.Empty;
          } else {

            EnterThen = false;
            masterIndex = -1;

            //条件分岐
            if( !xbi.XbrlParentUniqueName.StartsWith( "SrAcc" ) ){
              //SrAcc以外はマスタから探す。
              masterIndex = getIndexFromMasterInfoList(
                  xbi.ReportType
                , xbi.UniqueName );
            }

            // An SS opening row always gets 1 and a closing row 3, whatever the master says. Other
            // master items take the master order. The run is reset because master items break a
            // run of computed orders.
            if( 0 <= masterIndex ){

              //リストにあった場合(XBRL出力順はマスタそのまま)

              MasterInfo mi = _masterinfos.list[masterIndex];
              if( xbi.ReportType == (int)DeReportType.SS ){
                if( xbi.NssiSubType == (int)DeSSSubType.ZenkiAmount
                 || xbi.NssiSubType == (int)DeSSSubType.KimatsuAmount ){
                  //期首期末は固定順

                  xbi.Order = ( xbi.NssiSubType == (int)DeSSSubType.ZenkiAmount ?
                      1 : 3 );
                } else {
                  xbi.Order = mi.Order;
                }
              } else {
                xbi.Order = mi.Order;
              }
              xbi.OrderType = mi.OrderType;
              EnterThen = true;
              prevParentUniqueName = string.Empty;
            } 

            // Under an SrAcc parent, SS opening, heading and closing rows get 1, 2 and 3. Other
            // children are numbered per parent GID: the first gets 1, and each later one gets
            // IncrementEx of the last value stored for that GID.
            if( !EnterThen && xbi.XbrlParentUniqueName.StartsWith( "SrAcc" ) ){
              //xbrl表示専用科目あり

              if( xbi.ReportType == (int)DeReportType.SS
               && ( xbi.NssiSubType == (int)DeSSSubType.ZenkiAmount
                 || xbi.NssiSubType == (int)DeSSSubType.HendoTitle
                 || xbi.NssiSubType == (int)DeSSSubType.KimatsuAmount ) ){
                //期首、変動見出し、期末は固定順

                xbi.Order = xbi.NssiSubType == (int)DeSSSubType.ZenkiAmount ?
                    1 : xbi.NssiSubType == (int)DeSSSubType.HendoTitle ?
                    2 : 3;
                EnterThen = true;
              } else if( !guidHyuji_orderSeeds.ContainsKey( xbi.XbrlParentGID ) ){
                xbi.Order = 1;
                guidHyuji_orderSeeds.Add( xbi.XbrlParentGID , xbi.Order );
                EnterThen = true;
              } else {
                xbi.Order = guidHyuji_orderSeeds[xbi.XbrlParentGID]
                    .IncrementEx();
                guidHyuji_orderSeeds[xbi.XbrlParentGID] = xbi.Order;
                EnterThen = true;
              }

              xbi.OrderType = (int)DeOrderType.FromExtend;
            }

            if( !EnterThen ){

              //自科目のxbrl位置
              int myselfIndex = _xbrlinfos.list.IndexOf( xbi );

              //直前の科目と親が異なる場合
              if( !prevParentUniqueName.EqualsLow( xbi.XbrlParentUniqueName ) ){
                //親差分の先頭である

                prevParentUniqueName = xbi.XbrlParentUniqueName;
                // Reached only by the first item under a new parent. Later items with the same
                // parent skip the range calculation and reuse the bounds and step.
                orderStep = 0;
                lowerOrder = 0;
                upperOrder = 0;

                int parentXbrlIndex = -1;               //親科目のxbrl位置
                int parentMasterIndex = -1;             //親科目のマスタ位置
                int parentMasterEnd = -1;               //親科目範囲の終了マスタ位置
                int parentXbrlEnd = -1;                 //親科目範囲の終了xbrl位置
                int prevAnchorMasterIndex = -1;         //前側基準科目のマスタ位置
                int nextAnchorMasterIndex = -1;         //後側基準科目のマスタ位置
                int siblingCount = 0;                   //基準科目間の同階層xbrl科目数
                int prevAnchorXbrlIndex = -1;           //前側基準科目のxbrl位置
                int nextAnchorXbrlIndex = -1;           //後側基準科目のxbrl位置
                int lastSiblingMasterIndex = -1;        //マスタ上で親が同じ最終位置

                // The parent's XBRL position is the nearest earlier row whose XbrlUniqueName
                // equals the parent name.
                for( int i = myselfIndex - 1 ; 0 <= i ; i-- ){
                  if( _xbrlinfos.list[i].XbrlUniqueName.EqualsLow( prevParentUniqueName ) ){
                    parentXbrlIndex = i;
                    break;
                  }
                }

                parentMasterIndex = getIndexFromMasterInfoList(
                    xbi.ReportType
                  , prevParentUniqueName );

                // Without both the parent's XBRL row and its master row, no order range can be
                // worked out, so the merge fails.
                if( parentXbrlIndex < 0 || parentMasterIndex < 0 ){
                  throw new Exception( "order算出失敗：親科目不明" );
                }

                parentMasterEnd = -1;
                // parentMasterEnd is the first row past the parent's subtree, or the last index
                // when the list ends first. For a root parent it is the first row of another
                // report type. Otherwise it is the first row that changes report type, is a
                // sibling of the parent, or is no deeper. For example, parent 10 at depth 2 with
                // rows 11 to 14 at depth 3 and row 15 at depth 2 gives 15.
                if( _masterinfos.list.Count <= parentMasterIndex + 1 ){
                  //最終要素になるまで

                  parentMasterEnd = _masterinfos.list.Count - 1;
                } else if( _masterinfos.list[parentMasterIndex].ParentUniqueName.Length <= 0 ){
                  //親科目がroot

                  MasterInfo tmpMI = _masterinfos.list[parentMasterIndex];
                  for( int i = parentMasterIndex + 1 ; i < _masterinfos.list.Count ; i++ ){
                    parentMasterEnd = i;   //  parentMasterIndex!=i
                    MasterInfo tmpMI2 = _masterinfos.list[i];
                    if( tmpMI.LineageToReportType()
                      != tmpMI2.LineageToReportType() ){
                      //帳票変わる(yes)
                      break;
                    }
                  }
                } else {

                  MasterInfo tmpMI = _masterinfos.list[parentMasterIndex];
                  for( int i = parentMasterIndex + 1 ; i < _masterinfos.list.Count ; i++ ){
                    parentMasterEnd = i;   //  parentMasterIndex!=i
                    MasterInfo tmpMI2 = _masterinfos.list[i];
                    if( tmpMI.LineageToReportType()
                        != tmpMI2.LineageToReportType()
                      || tmpMI2.ParentUniqueName.EqualsLow( tmpMI.ParentUniqueName )
                      || tmpMI2.Depth <= tmpMI.Depth ){
                      //帳票変わる、親が同じ(兄弟科目)、
                      //又は同じ深さ若しくは浅い階層
                      break;
                    }
                  }
                }

                parentXbrlEnd = -1;
                // parentXbrlEnd bounds the parent's children in the XBRL list the same way. Later
                // loops treat it as exclusive.
                if( _xbrlinfos.list.Count <= myselfIndex + 1 ){
                  //最終要素になるまで

                  parentXbrlEnd = _xbrlinfos.list.Count - 1;
                } else if( _xbrlinfos.list[parentXbrlIndex].XbrlParentUniqueName.Length <= 0 ){
                  //親科目がroot

                  XbrlInfo tmpXmi = _xbrlinfos.list[parentXbrlIndex];
                  for( int i = parentXbrlIndex + 1 ; i < _xbrlinfos.list.Count ; i++ ){
                    parentXbrlEnd = i;   //  parentXbrlIndex!=i
                    XbrlInfo tmpXmi2 = _xbrlinfos.list[i];
                    if( tmpXmi.ReportType != tmpXmi2.ReportType ){
                      //帳票変わる(yes)
                      break;
                    }
                  }
                } else {
                  XbrlInfo tmpXmi = _xbrlinfos.list[parentXbrlIndex];
                  EnterThen = false;
                  // Tracks the last row whose parent is prevParentUniqueName. After the first such
                  // child, the scan stops at a change of report type or at a sibling of the
                  // parent.
                  for( int i = parentXbrlIndex + 1 ; i < _xbrlinfos.list.Count ; i++ ){
                    XbrlInfo tmpXmi2 = _xbrlinfos.list[i];
                    if( tmpXmi2.XbrlParentUniqueName.EqualsLow( prevParentUniqueName ) ){
                      EnterThen = true;
                      parentXbrlEnd = i;
                    }

                    if( EnterThen
                      && (
                          tmpXmi.ReportType != tmpXmi2.ReportType
                        || tmpXmi2.XbrlParentUniqueName.EqualsLow( tmpXmi.XbrlParentUniqueName ) )
                      ){
                      //帳票変わる、又は親科目の兄弟科目に到達
                      break;
                    }

                  }
                  // When the end lands on a child, it is moved one further so exclusive loops
                  // include that child. Near the end of the list it is clamped to the last index.
                  // For example, a last child at 22 in a list of 30 gives 23.
                  if( 0 < parentXbrlEnd ){
                    if( _xbrlinfos.list[parentXbrlEnd].XbrlParentUniqueName
                        .EqualsLow( prevParentUniqueName ) ){
                      //子科目が末尾なら末尾要素+1までを範囲とします。

                      //最終要素になるまで
                      parentXbrlEnd =
                        _xbrlinfos.list.Count <= parentXbrlEnd + 1 ?
                        _xbrlinfos.list.Count - 1 : parentXbrlEnd + 1;
                    }
                  }
                }

                // An end before the current item or before the parent means the range is
                // inconsistent, and the merge fails.
                if( parentXbrlEnd < 0 || parentXbrlEnd < myselfIndex
                 || parentMasterEnd < 0 || parentMasterEnd < parentMasterIndex ){
                  throw new Exception( "order算出失敗：階層範囲不明" );
                }

                //マスタ上で親が同じ科目の最終位置
                for( int i = parentMasterIndex + 1 ; i < parentMasterEnd ; i++ ){
                  if( _masterinfos.list[i].ParentUniqueName
                      .EqualsLow( prevParentUniqueName ) ){
                    lastSiblingMasterIndex = i;
                  }
                }
                // With no master sibling, items are placed first and get 1, 2, 3 and so on. The
                // upper bound of 9999999 never limits them in practice.
                if( lastSiblingMasterIndex < 0 ){
                  //マスタに親と同じ階層がないなら最初に表示させる
                  orderStep = 1;
                  lowerOrder = 0;
                  upperOrder = 9999999;
                } else {

                  //自科目以前
                  for( int i = myselfIndex - 1 ; 0 <= i ; i-- ){
                    if( parentXbrlIndex == i ){
                      break;
                    }
                    if( _xbrlinfos.list[i].XbrlParentUniqueName
                        .EqualsLow( prevParentUniqueName ) ){
                      prevAnchorMasterIndex = getIndexFromMasterInfoList(
                          _xbrlinfos.list[i].ReportType
                        , _xbrlinfos.list[i].UniqueName
                        , parentMasterIndex + 1
                        , parentMasterEnd );
                      if( 0 <= prevAnchorMasterIndex ){
                        prevAnchorXbrlIndex = i;
                        break;
                      }
                    }
                  }

                  //自科目以降
                  for( int i = myselfIndex + 1 ; i < parentXbrlEnd ; i++ ){
                    nextAnchorMasterIndex = getIndexFromMasterInfoList(
                        _xbrlinfos.list[i].ReportType
                      , _xbrlinfos.list[i].UniqueName
                      , parentMasterIndex + 1
                      , parentMasterEnd );
                    if( 0 <= nextAnchorMasterIndex ){
                      if( _xbrlinfos.list[i].XbrlParentUniqueName
                          .EqualsLow( prevParentUniqueName ) ){
                        nextAnchorXbrlIndex = i;
                        break;
                      }
                      nextAnchorMasterIndex = -1;   //親が異なる場合はリセット
                    }
                  }

                  // Missing anchors are filled from the master. With neither, new items go after
                  // the last master sibling. With only a next anchor, the nearest earlier master
                  // sibling is used. With only a previous one, the nearest later master sibling is
                  // used.
                  if( prevAnchorMasterIndex < 0 && nextAnchorMasterIndex < 0 ){
                    //前後とも基準科目なしの場合はマスタ上の最終位置を基準とする
                    prevAnchorMasterIndex = lastSiblingMasterIndex;
                  } else if( prevAnchorMasterIndex < 0 && 0 < nextAnchorMasterIndex ){
                    //前側基準科目をマスタから補完
                    for( int i = nextAnchorMasterIndex - 1 ; parentMasterIndex < i ; i-- ){
                      if( _masterinfos.list[i].ParentUniqueName
                          .EqualsLow( prevParentUniqueName ) ){
                        prevAnchorMasterIndex = i;
                        break;
                      }
                    }
                  } else if( 0 < prevAnchorMasterIndex && nextAnchorMasterIndex < 0 ){
                    //後側基準科目をマスタから補完
                    for( int i = prevAnchorMasterIndex + 1 ; i < parentMasterEnd ; i++ ){
                      if( _masterinfos.list[i].ParentUniqueName
                          .EqualsLow( prevParentUniqueName ) ){
                        nextAnchorMasterIndex = i;
                        break;
                      }
                    }
                  }

                  /* 基準科目間の同じ階層のxbrl数確認 */
                  int countFrom = prevAnchorXbrlIndex < 0 ? parentXbrlIndex : prevAnchorXbrlIndex;
                  // siblingCount is the number of rows with this parent strictly between the
                  // anchors, or between the parent and the end when an anchor has no XBRL row. It
                  // includes the current item. For example, anchors at 5 and 9 with siblings at 6,
                  // 7 and 8 give 3.
                  int countTo = nextAnchorXbrlIndex < 0 ? parentXbrlEnd : nextAnchorXbrlIndex;
                  siblingCount = 0;
                  for( int i = countFrom + 1 ; i < countTo ; i++ ){
                    if( _xbrlinfos.list[i].XbrlParentUniqueName
                        .EqualsLow( prevParentUniqueName ) ){
                      siblingCount++;
                    }
                  } 

                  /* 基準科目のマスタ位置検証及びorder値決定 */
                  if( prevAnchorMasterIndex < 0 && nextAnchorMasterIndex < 0 ){
                    throw new Exception( "order算出失敗：基準科目特定不能" );
                  } else if( 0 < prevAnchorMasterIndex && nextAnchorMasterIndex < 0 ){
                    lowerOrder = _masterinfos.list[prevAnchorMasterIndex].Order;
                    // With only a preceding anchor, the step is 10^-digits(siblingCount) above it, so
                    // siblingCount siblings fit without reaching the next whole slot. Example:
                    // anchor 5 with 3 items gives step 0.1 and orders 5.1, 5.2, 5.3, upper bound 5.4.
                    orderStep = Convert.ToDouble(
                        Convert.ToDecimal(
                        Math.Pow( 0.1, DataExtentions.GetDigit( siblingCount ) ) ) );
                    upperOrder = DataExtentions.AddOverDecimal( lowerOrder
                        , DataExtentions.MulOverDecimal( orderStep , siblingCount + 1 ) );
                  } else if( prevAnchorMasterIndex < 0 && 0 < nextAnchorMasterIndex ) {
                    // With only a following anchor, the items end just below it. For example,
                    // upper 3 with 2 items gives step 0.1, lower 2.7, and orders 2.8 and 2.9.
                    upperOrder = _masterinfos.list[nextAnchorMasterIndex].Order;
                    stepDigits = DataExtentions.GetDigit( siblingCount );

                    // When a following anchor exists but going back siblingCount+1 steps would reach
                    // zero or below, the step is made smaller by the anchor's own decimal places plus
                    // the item-count digits, so every order stays positive.
                    if( DataExtentions.SubOverDecimal( upperOrder
                        , DataExtentions.MulOverDecimal(
                            Convert.ToDouble( Convert.ToDecimal(
                                  Math.Pow(
                                    0.1 , stepDigits )
                                  ) ) , siblingCount + 1 ) ) <= 0 ){
                      stepDigits = DataExtentions.GetAfterDecimalPointDigit( upperOrder )
                          + DataExtentions.GetDigit( siblingCount );
                    }

                    orderStep = Convert.ToDouble(
                        Convert.ToDecimal(
                          Math.Pow( 0.1 , stepDigits ) ) );
                    lowerOrder = DataExtentions.SubOverDecimal( upperOrder
                        , DataExtentions.MulOverDecimal( orderStep , siblingCount + 1 ) );
                  } else {
                    lowerOrder = _masterinfos.list[prevAnchorMasterIndex].Order;
                    upperOrder = _masterinfos.list[nextAnchorMasterIndex].Order;

                    stepDigits = DataExtentions.GetDigit( siblingCount );
                    orderStep = Convert.ToDouble(
                        Convert.ToDecimal(
                          Math.Pow( 0.1 , stepDigits ) ) );
                    // A zero step, or bounds that are not increasing, means there is no room to
                    // insert, so the merge fails.
                    if( orderStep == 0
                      ||
                        Convert.ToDecimal( upperOrder )
                        <= Convert.ToDecimal( lowerOrder ) ){
                      throw new Exception(
                          "order算出失敗：挿入位置又は間隔算定不能" );
                    }

                    // Widen the step one decimal place at a time until the last of the
                    // siblingCount+1 slots stays below the following anchor. Example: anchors 3 and
                    // 3.05 with 2 items start at step 0.1 (3.3 >= 3.05), then 0.01 (3.03 < 3.05),
                    // giving 3.01 and 3.02.
                    while( DataExtentions.AddOverDecimal(
                              lowerOrder
                            , DataExtentions.MulOverDecimal(
                                  orderStep , siblingCount + 1 ) )
                         >= upperOrder ){
                      stepDigits++;
                      orderStep = Convert.ToDouble(
                          Convert.ToDecimal(
                            Math.Pow( 0.1 , stepDigits ) ) );
                    }
                  }
                }
              }

              // The first item of a run gets lowerOrder plus the step. If that reaches upperOrder,
              // the helper is given both bounds to pick a value below the upper one.
              xbi.Order = DataExtentions.AddOverDecimal(
                  lowerOrder , orderStep );

              if( upperOrder <= xbi.Order ){
                xbi.Order = DataExtentions.IncrementPlusDigitConsiderMargin(
                    lowerOrder , upperOrder );
              }

              // Moving lowerOrder to this item makes the next sibling in the same run land one
              // step higher.
              lowerOrder = xbi.Order;

              //算定後orderの小数以下桁数を検証
              if( 5 < DataExtentions.GetAfterDecimalPointDigit( xbi.Order ) ){
                Log.LogUty.ErrRet(
                  FRICResultCode.VerifyError
                  , "算定後orderの小数以下桁数が6桁以上" );
              }

              xbi.OrderType = (int)DeOrderType.FromExtend;

              EnterThen = true;
            }

            // An item that none of the branches handled keeps its old order. The sequence error is
            // only logged and the walk goes on.
            if( !EnterThen ){
              //内容追加できていない!

              Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
            }
          }
        }

      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString() );
        throw;
      }
    }

    /// <summary>
    /// Fills empty ClassCaption from Caption, forces heading (String) items with extension on to abstract,
    /// and rejects empty names or parents, order &lt;= 0, and duplicate order under the same report
    /// type and parent. The four report roots are exempt from these checks.
    /// </summary>
    private FRICResultCode mdSub_LastAdjustAndVerifyXbrlInfos( )
    {
      string keyMerge;
      Dictionary< string, List<double> > orderDuplicateChecker =
        new Dictionary< string, List<double> >( );

      foreach( XbrlInfo xbi in _xbrlinfos.list ){

        //ClassCaption未設定時の補正
        if( string.IsNullOrEmpty( xbi.ClassCaption ) ){
          xbi.ClassCaption = xbi.Caption;
        }

        //帳票ルート科目以外を検証
        if( !xbi.XbrlUniqueName.EqualsLow( "jpfr-t-cte_BalanceSheetsAbstract" )
         && !xbi.XbrlUniqueName.EqualsLow( "jpfr-t-cte_StatementsOfIncomeAbstract" )
         && !xbi.XbrlUniqueName.EqualsLow( "jpfr-etax-t-cte_ScheduleCostGoodsManufactured" )
         && !xbi.XbrlUniqueName.EqualsLow( "jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract" ) ){

          if( xbi.Abst == false
           && xbi.ItemType == (int)DeItemType.String
           && xbi.IsExtend == true ){
            //見出し科目&非抽象&拡張ONなら強制的に抽象とします。
            xbi.Abst = true;
            Log.Logging.Info(
                xbi.XbrlUniqueName + "の抽象区分を訂正" );
          }

          if( string.IsNullOrEmpty( xbi.XbrlUniqueName )
           || string.IsNullOrEmpty( xbi.XbrlParentUniqueName ) ){
            // The check returns at the first bad item, so later items do not receive the
            // ClassCaption and Abst adjustments above.
            return Log.LogUty.ErrRet(
                FRICResultCode.VerifyError
              , "一意名称または親指定が不正" );
          }

          if( xbi.Order <= 0 ){
            return Log.LogUty.ErrRet(
                FRICResultCode.VerifyError
              , "オーダーが不正" );
          }

          // Duplicates are grouped by report type and parent name. For example, ReportType 2 under
          // parent "X" uses the key "2:X".
          keyMerge = xbi.ReportType.ToString() + ":" + xbi.XbrlParentUniqueName;
          if( !orderDuplicateChecker.ContainsKey( keyMerge ) ){
            var tmpDouList = new List< double >( );
            tmpDouList.Add( xbi.Order );
            orderDuplicateChecker.Add( keyMerge , tmpDouList );
          } else {
            orderDuplicateChecker[keyMerge].Add( xbi.Order );
          }
        }
      }

      //親科目下のオーダー重複チェック
      foreach( KeyValuePair< string, List< double > > forOODC in orderDuplicateChecker ){
        int originalCnt = forOODC.Value.Count;
        // Distinct compares doubles exactly. Two orders count as duplicates only when their values
        // are bit-for-bit equal.
        int uniqueCnt = forOODC.Value.Distinct< double >( ).Count( );
        if( originalCnt != uniqueCnt ){
          return Log.LogUty.ErrRet(
                FRICResultCode.VerifyError
              , string.Join( " "
               , "オーダーが重複("
               , forOODC.Key , "=>"
               , originalCnt , ":" , uniqueCnt , ")" ) );
        }
      }

      return FRICResultCode.Success;
    }

    /// 保存域の科目情報リストからタクソノミ出力対象科目情報リストを取得
    public XbrlInfoHolder GetXbrlInfoHolder( )
    {
      // Returns the held instance itself, which is null until MergeData has run.
      return _xbrlinfos;
    }


    /// <summary>
    /// 遡及使用の指定があり、遡及金額に0以外の値があるかどうか検査します。
    /// </summary>
    /// <param name="beHit">使用判定結果</param>
    /// <returns>判定結果</returns>
    public FRICResultCode CheckUseSokyu( out bool beHit )
    {
      beHit = false;
      // Missing common info or section list means loading has not happened yet.
      if( _ssinfos.cmninfo == null
       || _ssinfos.list == null ){
        return Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
      }

      // beHit becomes true only when UseSokyu is set and some section has a nonzero value in
      // SokyuAry. The search stops at the first such value.
      if( _ssinfos.cmninfo.UseSokyu ){

        foreach( SSSumInfo ssi in _ssinfos.list ){
          foreach( decimal val in ssi.SokyuAry ){
            if( val != decimal.Zero ){
              beHit = true;
              return FRICResultCode.Success;
            }
          }
        }
      }

      return FRICResultCode.Success;
    }

    /// <summary>
    /// 作成タクソノミ内に使用されていない会計データ科目の件数をチェックする。
    /// </summary>
    /// <param name="hitcnt">未使用科目件数</param>
    /// <param name="code">最初の未使用科目コード</param>
    /// <param name="name">最初の未使用科目名</param>
    /// <returns>判定結果</returns>
    public FRICResultCode CheckLonelyKmkExist( out long hitcnt , out int code , out string name )
    {
      hitcnt = 0;
      code = 0;
      name = string.Empty;

      // Both lists must be loaded, or the result is ErrSequence with the outputs left at zero and
      // empty.
      if( _suminfos.list == null
       || _dskinfos.list == null ){
        return Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
      }

      //合計を基準に紐づいている科目かどうか。
      //金額は非0
      bool linked;
      // Counts SumInfo rows of Kind 0 with a nonzero amount whose Code is not the LinkedKmkCode of
      // any DskInfo. For example, with three such rows and codes 100 and 200 unlinked, hitcnt is 2
      // and code is 100.
      foreach( SumInfo smi in _suminfos.list ){
        if( smi.Kind == 0 && smi.Amount != decimal.Zero ){

          linked = false;
          foreach( DskInfo dmi in _dskinfos.list ){
            if( smi.Code == dmi.LinkedKmkCode ){
              //hit
              linked = true;
              break;
            }
          }

          if( !linked ){
            hitcnt++;
            if( hitcnt == 1 ){
              code = smi.Code;
              name = smi.Name;
            }
          }
        }
      }

      return FRICResultCode.Success;
    }

    /// <summary>
    /// 作成タクソノミ内に拡張科目が含まれているかどうか検索する。
    /// </summary>
    /// <param name="retBS">BSに拡張科目あり(out)</param>
    /// <param name="retPL">PLに拡張科目あり(out)</param>
    /// <param name="retCR">CRに拡張科目あり(out)</param>
    /// <param name="retSS">SSに拡張科目あり(out)</param>
    /// <returns>判定結果</returns>
    public FRICResultCode CheckExtendKmkExist(
        out bool retBS , out bool retPL , out bool retCR , out bool retSS )
    {

      retBS = false;
      retPL = false;
      retCR = false;
      retSS = false;

      if( _xbrlinfos.list == null ){
        return Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
      }

      // Only rows with a nonzero amount and extension on count. Report types other than BS, PL, CR
      // and SS are ignored.
      foreach( XbrlInfo xmi in _xbrlinfos.list ){
        // 金額ありかつ拡張ONの科目を帳票別に判定する

        if( xmi.Amount != decimal.Zero && xmi.IsExtend == true ){
          if( xmi.ReportType == (int)DeReportType.BS ){
            //BS拡張あり
            retBS = true;
          } else if( xmi.ReportType == (int)DeReportType.PL ){
            //PL拡張あり
            retPL = true;
          } else if( xmi.ReportType == (int)DeReportType.CR ){
            //CR拡張あり
            retCR = true;
          } else if( xmi.ReportType == (int)DeReportType.SS ){
            //SS拡張あり
            retSS = true;
          }
        }
      }

      return FRICResultCode.Success;
    }

    /// <summary>
    /// 作成タクソノミ内に使用禁止文字があるかを判定する
    /// </summary>
    /// <param name="retbool">使用禁止文字使用</param>
    /// <param name="retstr">判定対象科目名</param>
    /// <returns>判定結果</returns>
    public FRICResultCode CheckInvalidCharUsed( ref bool retbool , ref string retstr )
    {
      // On this early return, retbool and retstr are not reset and keep the caller's values.
      if( _xbrlinfos.list == null ){
        return Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
      }

      try{
        retbool = false;
        retstr = string.Empty;

        foreach( XbrlInfo xmi in _xbrlinfos.list ){
          if( xmi.Caption.IsUseInvalidChars( )
           || xmi.ClassCaption.IsUseInvalidChars( ) ){
            retbool = true;
            // retstr is a fixed description, not the caption that failed. The loop stops at the
            // first row whose Caption or ClassCaption fails the check.
            retstr =
            "科目名、出力項目名または変動事由";
            break;
          }
        }

      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString( ) );
        throw;
      }

      return FRICResultCode.Success;
    }

    public FRICResultCode LoadSumFiles( FRIPBaseInfo baseinfo )
    {
      try{
        //各設定格納用クラス生成
        _dskinfos = _dskinfos == null ? new DskInfoHolder( ) : _dskinfos;
        _masterinfos = _masterinfos == null ? new MasterInfoHolder( ) : _masterinfos;
        _suminfos = _suminfos == null ? new SumInfoHolder( ) : _suminfos;
        _ssinfos = _ssinfos == null ? new SSInfoHolder( ) : _ssinfos;

        //取込処理実行
        FRICResultCode setcode;
        // The master file path comes from the loaded DskInfo's mfpath, so the Dsk file has to load
        // first. After the first failing Load, the remaining loads are skipped and that code is
        // returned.
        setcode = _dskinfos.Load( baseinfo.DskInfoPath );
        setcode = setcode == FRICResultCode.Success ?
            _masterinfos.Load( _dskinfos.mfpath ) : setcode;
        setcode = setcode == FRICResultCode.Success ?
            _suminfos.Load( baseinfo.SumInfoPath ) : setcode;
        setcode = setcode == FRICResultCode.Success ?
            _ssinfos.Load( baseinfo.KabInfoPath ) : setcode;

        if( setcode != FRICResultCode.Success ){
          return Log.LogUty.ErrRet( setcode );
        }
      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString( ) );
        throw;
      }

      return FRICResultCode.Success;
    }

    /// <summary>
    /// LoadSumFiles must run first. The SS steps run only when SSSumType is not Year; extension
    /// inheritance runs again after the cross-report comparison so newly switched-on items pass
    /// their flag to their children.
    /// </summary>
    public FRICResultCode MergeData( long SSSumType )
    {
      if( _dskinfos == null
       || _masterinfos == null
       || _suminfos == null
       || _ssinfos == null ){

        return Log.LogUty.ErrRet( FRICResultCode.ErrSequence );
      }

      // The XBRL holder is created on the first call and kept for any later call.
      if( _xbrlinfos == null ){
        _xbrlinfos = new XbrlInfoHolder( );
      }
      FRICResultCode tmpresult = FRICResultCode.Success;

      try{
        //DskInfoと結合して、XbrlInfoリストの生成
        mdSub_BsPlCrToXbrl( );

        // For a yearly period, the SS steps are skipped and the list holds only rows from DskInfo.
        if( SSSumType != FRIPKsnPeriodType.Year ){

          if( _nmlssinfos == null ){
            _nmlssinfos = new NormalizedSSInfoHolder( );
          }
          // The normalized SS holder is re-initialized on every call before the sections are
          // merged again.
          _nmlssinfos.Init( );

          //SSDataを変動事由と合わせて集約する
          mdSub_SSMergeSomeInfos( SSSumType );

          //拡張状態の補正と継承
          mdSub_SSExtendValueInherit( );

          //SSとXBRL内他帳票の金額を突合する
          mdSub_SSButtOtherReports( );

          //突合結果を反映して再度継承する
          mdSub_SSExtendValueInherit( );

          //NormalizedSSInfoをXbrlInfoへ移し変える
          foreach( NormalizedSSInfo dt in _nmlssinfos.list ){

            //変動見出しの場合は配下の変動事由も追加
            mdSub_SsToXbrl( dt );
            // Change reasons are appended right after their heading. This keeps each child after
            // its parent, which the backward parent search in the order calculation depends on.
            if( dt.SubType == DeSSSubType.HendoTitle ){
              foreach( NormalizedSSInfo hdsi in _nmlssinfos.hendolist ){
                if( hdsi.BaseParentUniqueName.EqualsLow( dt.BaseUniqueName ) ){
                  mdSub_SsToXbrl( hdsi );
                }
              }
            }
          }
        }

        //XBRL一意名称設定
        _xbrlinfos.SetXbrlUniqueNames( );

        //XBRL出力用リストのオーダー補正
        mdSub_UpdateXbrlOrder( );

        //最終調整と検証
        tmpresult = mdSub_LastAdjustAndVerifyXbrlInfos( );
        // A verification failure is logged again here and returned as the result.
        if( tmpresult != FRICResultCode.Success ){
          return Log.LogUty.ErrRet( tmpresult );
        }
      } catch( Exception ex ){
        Log.LogUty.ExceptionRet( ex.ToString( ) );
        throw;
      }

      return FRICResultCode.Success;
    }

    public void ToDebugWrite( )
    {
    }
  }
}
