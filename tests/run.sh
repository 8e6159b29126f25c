#!/bin/bash
# End-to-end test of ResultFederal.aspx, run as users run the site: start.sh, nginx, fastcgi-mono-server4, HTTP.
cd "$(dirname "$0")/.."
bash start.sh > /tmp/billpayments-start.log 2>&1 &
pid=$!
url=http://127.0.0.1:8080/Payment_Gateway/ResultFederal.aspx
for i in $(seq 150); do
    curl -sf -o /dev/null "$url" && break
    kill -0 $pid 2>/dev/null || { cat /tmp/billpayments-start.log; break; }
    sleep 2
done

# The test's HMAC key, unless a FED row is there already; the keys Web.config gives.
mysql PG -e "INSERT INTO BankProductMapping (sBankCode, sATOMRequestHASHKey) SELECT 'FED', 'test-hmac-key' FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM BankProductMapping WHERE sBankCode = 'FED')"
hmackey=$(mysql -N PG -e "SELECT sATOMRequestHASHKey FROM BankProductMapping WHERE sBankCode = 'FED' LIMIT 1")
config=src/Web/Application/BillPayments/Web.config
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" $config; }
hex() { printf %s "$1" | od -An -tx1 | tr -d ' \n'; }

# encresp for PAID=$1, its RESP_HASH keyed with $2
encresp() {
    local hash=$(printf 'P1|R42|I7|100.00|B9|%s' "$1" | openssl dgst -sha256 -hmac "$2" | sed 's/.*= //')
    printf 'PID=P1&PRN=R42&ITC=I7&AMT=100.00&BID=B9&PAID=%s&RESP_HASH=%s' "$1" "$hash" \
        | openssl enc -aes-128-cbc -K $(hex "$(setting PG_FED_ENCRYPTION_KEY)") -iv $(hex "$(setting PG_FED_ENCRYPTION_IV)") -base64 -A
}

passed=0; failed=0
check() { # name, text the answer must hold, curl's arguments
    local name=$1 want=$2; shift 2
    if curl -s -L "$@" | grep -q "$want"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $name"; fi
}
check "GET, paid, right hash: SUCCESS" "<td>PRN</td><td>R42</td>.*<td>STATUS</td><td>SUCCESS</td>" -G --data-urlencode "encresp=$(encresp Y "$hmackey")" $url
check "POST, not paid, right hash: FAIL" "<td>STATUS</td><td>FAIL</td>" --data-urlencode "encresp=$(encresp N "$hmackey")" $url
check "paid, wrong hash: FAIL" "<td>STATUS</td><td>FAIL</td>" -G --data-urlencode "encresp=$(encresp Y wrong-key)" $url
[ $(curl -sLZG --data-urlencode "encresp=$(encresp Y "$hmackey")" "$url?n=[1-20]" 2>/dev/null | grep -c "<td>SUCCESS<") = 20 ] \
    && passed=$((passed + 1)) || { failed=$((failed + 1)); echo "FAILED: 20 paid at once: all SUCCESS"; }
check "no response: Error.aspx" "could not be processed" $url
check "encresp that does not decrypt: Error.aspx" "could not be processed" -G --data-urlencode "encresp=bm90IGEgY2lwaGVyIHRleHQ=" $url

nginx -s stop -c "$PWD/src/Web/nginx.conf"
kill $pid
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
